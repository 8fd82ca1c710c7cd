/*
 * Maps CSV columns to helper or user fields and imports the records. CsvToDataTable parses CSV
 * text into a DataTable: the first column holds a running counter, the other columns hold the CSV
 * fields, and the first row fixes how many columns there are. The dialog works on whatever table
 * is assigned to its DataTable property. On Load, SetColumn previews the first row and builds one
 * selector per column. On OK, the choices are checked and the table's columns are renamed in
 * place. ImportData then finds each field by matching those column names against COL_HELPER or
 * COL_RIYOU and passes the built objects, as one array, to a bulk add call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec.Domain;
using SynoTec.Model.User;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
    public partial class MasterCsv : Form
    {
        /// <summary>
        /// Chooses both the field list the dialog offers and the object type ImportData builds.
        /// Other offers only the unused entry and makes ImportData do nothing.
        /// </summary>
        public enum ModeType
        {
            Helper, //ヘルパー
            Riyou, //利用者
            Other, //その他
        }

        /// <summary>
        /// Must be set before the form loads, because Load reads its first row. OK renames the
        /// columns of this same table object rather than of a copy.
        /// </summary>
        public DataTable DataTable { get; set; }

        /// <summary>
        /// The order matters twice. SetColumn preselects entry i for column i, and ImportData picks
        /// each field by its index here. Reordering the array therefore changes both the defaults
        /// and the mapping.
        /// </summary>
        public static readonly string[] COL_RIYOU =
        {
            "ID",
            "姓",
            "名",
            "フリガナ(姓)",
            "フリガナ(名)",
            "メモ",
        };

        /// <summary>
        /// Plays the same role as COL_RIYOU for helpers, with mail address and password added.
        /// ImportData indexes it from 0 to 7.
        /// </summary>
        public static readonly string[] COL_HELPER =
        {
            "ID",
            "姓",
            "名",
            "フリガナ(姓)",
            "フリガナ(名)",
            "メールアドレス",
            "メモ",
            "パスワード",
        };

        /// <summary>
        /// Listed first in every list box, so index 0 means the column is skipped. It is exempt
        /// from the duplicate check and is never written as a column name.
        /// </summary>
        const string NONE = "（使用しない）";

        ModeType modeType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MasterCsv(ModeType modeType)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
            // Kept for Load, which builds the selectors from it. The constructor never touches
            // DataTable, so the table can be assigned after construction.
            this.modeType = modeType;
        }

        /// <summary>
        /// フォームが表示される時点で実行されます
        /// </summary>
        private void MasterCsv_Load(object sender, EventArgs e)
        {
            //カラム情報をセット
            SetColumn(this.modeType);
        }

        /// <summary>
        /// フォームが閉じる前に実行されます
        /// </summary>
        private void MasterCsv_FormClosing(object sender, FormClosingEventArgs e)
        {
            // OK sets DialogResult to OK, so any close after that passes straight through.
            if (DialogResult != DialogResult.Cancel)
            {
                return;
            }

            // While the result is still Cancel, a close started by the user is refused, which
            // leaves OK as the way out. Closes for other reasons, such as Windows shutting down,
            // proceed.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// [OK]が押された時に実行されます
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            //選択された項目のチェック
            List<string> cols = new List<string>();
            // Each panel holds its label at index 0 and its list box at index 1, the order
            // SetColumn adds them in. The list box's Text is its selected entry.
            foreach (Panel p in flowLayoutPanel1.Controls)
            {
                // NONE may be chosen for any number of columns. Any other field chosen twice keeps
                // the dialog open with a warning.
                if(cols.Contains(p.Controls[1].Text) && p.Controls[1].Text != NONE)
                {
                    MessageBox.Show("同じ項目が選択されています", "注意",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                cols.Add(p.Controls[1].Text);
            }
            // ImportData fills its ID field from a column named ID, so OK is refused until some
            // column is mapped to ID.
            if(!cols.Contains("ID"))
            {
                MessageBox.Show("IDカラムが選択されていません", "注意",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            //カラム名をセット
            string[] items = cols.ToArray();
            // One panel was built per cell of the first row, so items[i] belongs to column i. The
            // bound check keeps a table with more columns than selectors from indexing past the
            // selections. Columns left at NONE keep their default names, which match no field in
            // ImportData, so they are ignored there.
            for (int i = 0; i < DataTable.Columns.Count; i++)
            {
                if(i < items.Length && items[i] != NONE)
                {
                    DataTable.Columns[i].ColumnName = items[i];
                }
            }
            
            //ダイアログ結果OK
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// カラムをセットします
        /// </summary>
        /// <param name="modeType"></param>
        public void SetColumn(ModeType modeType)
        {
            this.flowLayoutPanel1.SuspendLayout();

            // An empty table gets no preview and no selectors.
            if(DataTable.Rows.Count < 1)
            {
                return;
            }

            // Only the first row is previewed, and its cell count sets how many selectors are
            // built.
            DataRow dr = DataTable.Rows[0];

            //リストビューにセット
            ListViewItem item = new ListViewItem();
            // Example: a first row of three cells gives headers カラム1 to カラム3 and one list row,
            // with the first cell as item text and the other two as sub-items.
            item.Text = dr.ItemArray[0].ToString();
            this.listView1.Columns.Add("カラム1");
            for (int i = 1; i < dr.ItemArray.Length; i++)
            {
                item.SubItems.Add(dr.ItemArray[i].ToString());
                this.listView1.Columns.Add("カラム" + (i + 1).ToString());
            }
            this.listView1.Items.Add(item);

            //フローレイアウト配下にテキストとリストボックスの組み合わせを作成
            for (int i = 0; i < dr.ItemArray.Length; i++)
            {
                Panel panel = new Panel();
                panel.AutoSize = true;

                //テキスト部分
                Label label = new Label();
                label.AutoSize = true;
                label.Text = "カラム" + (i + 1).ToString();

                //リストボックス部分
                ListBox listBox = new ListBox();
                // Placed 18 pixels down so it sits under the label. Its height is four item
                // heights plus 4.
                listBox.Location = new Point(0, 18);
                listBox.Height = listBox.ItemHeight * 4 + 4;
                listBox.Items.Add(NONE);
                // NONE is the default choice. It stays selected in Other mode and for columns
                // beyond the field list.
                listBox.SelectedIndex = 0;

                switch (modeType)
                {
                    case ModeType.Helper:
                        for (int j = 0; j < COL_HELPER.Length; j++)
                        {
                            listBox.Items.Add(COL_HELPER[j]);
                        }
                        //同じ項目を初期選択にセット
                        if (i < COL_HELPER.Length)
                        {
                            // Entry i+1 is field i, because NONE occupies index 0. With a table
                            // from CsvToDataTable, column 0 is the counter and so defaults to ID,
                            // column 1 defaults to 姓, and so on.
                            listBox.SelectedIndex = i + 1;
                        }
                        break;

                    case ModeType.Riyou:
                        for (int j = 0; j < COL_RIYOU.Length; j++)
                        {
                            listBox.Items.Add(COL_RIYOU[j]);
                        }
                        //同じ項目を初期選択にセット
                        if (i < COL_RIYOU.Length)
                        {
                            // Same shifted default as for helpers. Because COL_RIYOU has six
                            // fields, the seventh column onward defaults to NONE.
                            listBox.SelectedIndex = i + 1;
                        }
                        break;

                    default:
                        break;
                } 

                //panelに追加
                panel.Controls.Add(label);
                // Must stay second, because button1_Click reads each panel's selection as
                // Controls[1].
                panel.Controls.Add(listBox);

                //フローレイアウトに追加
                this.flowLayoutPanel1.Controls.Add(panel);
            }

            this.flowLayoutPanel1.ResumeLayout();
        }

        /// <summary>
        /// インポート処理
        /// </summary>
        /// <param name="dt">CSVから作成したテーブル</param>
        public static void ImportData(ModeType modeType, DataTable dt)
        {
            // dynamic lets one variable hold either List<Helper> or List<Riyou>. list.ToArray()
            // then yields the typed array at run time for the bulk call.
            dynamic list;

            switch (modeType)
            {
                case ModeType.Helper:
                    list = new List<Helper>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        //ヘルパーオブジェクトを作成
                        Helper obj = new Helper();

                        //初期値を埋めとく
                        obj.pass = "password";

                        // The two kana halves are collected separately because their columns may
                        // come in any order. They are joined only after the whole row has been
                        // read.
                        string tempKanaA = "";
                        string tempKanaB = "";

                        //テーブルのカラム数をループ
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            // Fields are found by column name, so CSV order no longer matters
                            // after mapping. A column matching no name is skipped, and the
                            // password keeps its default unless a パスワード column is mapped.
                            if(dt.Columns[i].ColumnName == COL_HELPER[0]) //ID
                            {
                                // An empty cell is DBNull, and its ToString gives an empty string,
                                // so missing values arrive as "".
                                obj.user = dr[i].ToString();
                            } else if(dt.Columns[i].ColumnName == COL_HELPER[1]) //姓
                            {
                                obj.name1 = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[2]) //名
                            {
                                obj.name2 = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[3]) //フリガナ(姓)
                            {
                                tempKanaA = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[4]) //フリガナ(名)
                            {
                                // Example: ヤマダ and タロウ are joined as "ヤマダ タロウ" before conversion.
                                // With no given-name kana the space is dropped and only ヤマダ is
                                // passed.
                                tempKanaB = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[5]) //メールアドレス
                            {
                                obj.mail = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[6]) //メモ
                            {
                                obj.memo = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_HELPER[7]) //パスワード
                            {
                                obj.pass = dr[i].ToString();
                            }
                        }

                        //フリガナをセット
                        obj.kana = StringUtil.ReplaceKanaToHalfKana(tempKanaA + (tempKanaB != "" ? " " + tempKanaB : ""));
                        
                        //リストに追加
                        list.Add(obj);
                    }
                    //まとめて追加
                    HelperEx.AddRange(list.ToArray());
                    break;

                case ModeType.Riyou:
                    list = new List<Riyou>();
                    foreach (DataRow dr in dt.Rows)
                    {
                        //利用者オブジェクトを作成
                        Riyou obj = new Riyou();

                        string tempKanaA = "";
                        string tempKanaB = "";

                        //テーブルのカラム数をループ
                        for (int i = 0; i < dt.Columns.Count; i++)
                        {
                            if (dt.Columns[i].ColumnName == COL_RIYOU[0]) //ID
                            {
                                // int.Parse throws FormatException on text that is not an integer,
                                // including the empty string from a missing cell. That ends the
                                // import before RiyouEx.AddRange is reached.
                                obj.psbcd = int.Parse(dr[i].ToString());
                            }
                            else if (dt.Columns[i].ColumnName == COL_RIYOU[1]) //姓
                            {
                                obj.name1 = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_RIYOU[2]) //名
                            {
                                obj.name2 = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_RIYOU[3]) //フリガナ(姓)
                            {
                                tempKanaA = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_RIYOU[4]) //フリガナ(名)
                            {
                                tempKanaB = dr[i].ToString();
                            }
                            else if (dt.Columns[i].ColumnName == COL_RIYOU[5]) //メモ
                            {
                                obj.memo = dr[i].ToString();
                            }
                        }

                        //フリガナをセット
                        obj.kana = StringUtil.ReplaceKanaToHalfKana(tempKanaA + (tempKanaB != "" ? " " + tempKanaB : ""));

                        //リストに追加
                        list.Add(obj);
                    }
                    //まとめて追加
                    RiyouEx.AddRange(list.ToArray());
                    break;

                default:
                    break;
            } 

        }

        /// <summary>
        /// [CSVテキスト]を[2次元データテーブル]に変換します
        /// </summary>
        /// <param name="csvText">csvテキスト</param>
        /// <param name="counterId">idカウンター</param>
        /// <returns></returns>
        public static DataTable CsvToDataTable(string csvText, int counterId)
        {
            // Only CR and LF are trimmed from the ends, so a trailing newline adds no empty row.
            // Spaces at the ends stay.
            csvText = csvText.Trim(new char[] { '\r', '\n' });

            DataTable data = new DataTable();

            // Holds the fields of the row being read. It is replaced once the row is stored.
            List<string> line = new List<string>(); //CSVのカラム
            int len = csvText.Length;
            int i = 0; //文字列の位置
            // Where the current field stopped: at a comma, an LF, or len.
            int p = 0; //カラムの打ち止め位置
            bool columnsInit = true;

            // The line.Count > 0 arm keeps the loop running when the text ends right after a
            // comma. In that case i equals len, but one more empty field must still be added to
            // finish the row.
            while (i < len || line.Count > 0)
            {
                //行頭の空白文字をスキップ
                while (i < len && (csvText[i] == ' ' || csvText[i] == '\t'))
                {
                    i++;
                }

                string t;
                if (i < len && csvText[i] == '"')
                {
                    //ダブルクォーテーションで囲まれているところがあれば"[]"を取ってセット
                    p = i;
                    while (true)
                    {
                        // Each quote found is either the closing quote or the first of a doubled
                        // pair. A doubled pair is stepped over by p++ and the search continues. A
                        // quote that is never closed raises ApplicationException.
                        p = csvText.IndexOf('"', p + 1);
                        if (p < 0)
                        {
                            throw new ApplicationException("\"が不正です");
                        }
                        else if (p + 1 == len || csvText[p + 1] != '"')
                        {
                            break;
                        }
                        p++;
                    }
                    t = csvText.Substring(i, p - i + 1);
                    // For the field "b,""c""" the outer quotes are removed and each doubled quote
                    // collapses, giving b,"c". Commas and line breaks inside the quotes stay part
                    // of the value.
                    t = t.Substring(1, t.Length - 2).Replace("\"\"", "\"");
                    p++;

                    //次の区切りまでを無視（穴あきデータを取り込んでしまう事があるため）
                    while (p < len && csvText[p] != ',' && csvText[p] != '\n')
                    {
                        p++;
                    }
                }
                else
                {
                    //区切りまでの文字列を取得
                    p = i;
                    while (p < len && csvText[p] != ',' && csvText[p] != '\n')
                    {
                        p++;
                    }
                    t = csvText.Substring(i, p - i);
                    //後ろの空白を削除
                    t = t.TrimEnd();
                }

                line.Add(t);

                // A field that ends at the end of the text or at LF completes the row. A trailing
                // comma on the final line gives an empty last field, as on the other lines.
                if (p >= len || csvText[p] == '\n')
                {
                    //カラムの初期設定
                    if (columnsInit)
                    {
                        columnsInit = false;

                        //カラムの作成
                        for (int j = 0; j <= line.Count; j++)
                        {
                            data.Columns.Add(new DataColumn());
                        }
                    }

                    //行の作成
                    DataRow dr = data.NewRow();

                    //1行の値をセット
                    dr[0] = counterId++;
                    // Fields sit one column to the right of the counter. With counterId 100, rows
                    // get 100, 101, and so on in column 0. Fields beyond the first row's count are
                    // dropped, and a shorter row leaves its trailing columns DBNull.
                    for (int k = 1; k < data.Columns.Count; k++)
                    {
                        if (k <= line.Count)
                        {
                            dr[k] = line[k - 1];
                        }
                    }
                    data.Rows.Add(dr);

                    //最後の文字まで解析したか判定
                    if (p >= len)
                    {
                        break;
                    }

                    //リストをクリア
                    line = new List<string>(line.Count);
                }

                //次の文字列へ
                i = p + 1;
            }


            // Empty text, or text made only of CR and LF, returns a table with no columns and no
            // rows.
            return data;
        }
    }
}
