/*
 * Opens master maintenance screens and imports helper or user master data from CSV. On load, each
 * button and the holiday view is enabled by the current user's permissions. An import follows a
 * fixed order. The user picks a file, which is read as Shift_JIS and turned into a DataTable
 * numbered from the next free ID. A MasterCsv dialog then lets the user adjust the columns, and
 * MasterCsv.ImportData writes the rows. Finally the matching cache is rebuilt. Any failure or
 * cancel stops the import before the cache rebuild.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Domain;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// マスタメンテナンス
    /// 専任ヘルパー・グループ・CSV取込・休日を、権限に応じて開く。
    /// </summary>
    public partial class MasterMenu : Form
    {
        public MasterMenu()
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
        }

        private void MasterMenu_Load(object sender, EventArgs e)
        {
            // manage_master gates the helper and CSV buttons and the holiday view. Only the group
            // button uses manage_groups.
            btnTanto.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_master);
            btnGroup.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_groups);
            btnCsvHelper.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_master);
            btnCsvRiyou.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_master);
            masViewHol1.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_master);
        }

        private void btnTanto_Click(object sender, EventArgs e)
        {
            // Each dialog is modal and is disposed when it closes.
            using (var form = new TantoReg())
            {
                form.ShowDialog();
            }
        }

        private void btnGroup_Click(object sender, EventArgs e)
        {
            using (var form = new GrpMenu())
            {
                form.ShowDialog();
            }
        }

        private void btnCsvHelper_Click(object sender, EventArgs e)
        {
            ImportCsv(MasterCsv.ModeType.Helper);
        }

        private void btnCsvRiyou_Click(object sender, EventArgs e)
        {
            ImportCsv(MasterCsv.ModeType.Riyou);
        }

        /// <summary>
        /// CSVファイルを読み込み、カラム設定の後にマスタへ追加する
        /// </summary>
        private void ImportCsv(MasterCsv.ModeType mode)
        {
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;

            DataTable dt;
            try
            {
                // A read error and a conversion error both end in the same message, and nothing is
                // imported.
                string text = File.ReadAllText(openFileDialog1.FileName, Encoding.GetEncoding("shift_jis"));
                // 1列目は新しいID (既存の最大ID+1から連番)
                dt = MasterCsv.CsvToDataTable(text, mode == MasterCsv.ModeType.Helper ? HelperEx.GetNewId() : RiyouEx.GetNewId());
            }
            catch (Exception ex)
            {
                MessageBox.Show("CSVファイルを読み込めませんでした。\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // An empty table stops here, before the column dialog opens.
            if (dt.Rows.Count == 0)
            {
                MessageBox.Show("CSVファイルにデータがありません。", "確認", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            using (var dlg = new MasterCsv(mode))
            {
                dlg.DataTable = dt;
                // Cancelling the dialog returns without importing or rebuilding the cache.
                if (dlg.ShowDialog() != DialogResult.OK) return;

                try
                {
                    MasterCsv.ImportData(mode, dlg.DataTable);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("CSVファイルを取り込めませんでした。\r\n" + ex.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }

            // Only the cache for the imported kind is rebuilt, so later screens see the new rows.
            if (mode == MasterCsv.ModeType.Helper)
            {
                PeldevexCache.BuildHelperCache();
            }
            else
            {
                PeldevexCache.BuildRiyouCache();
            }
            // The count comes from dt, the table read from the file, not from dlg.DataTable after
            // the dialog.
            MessageBox.Show(string.Format("{0}件を取り込みました。", dt.Rows.Count), "情報", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
