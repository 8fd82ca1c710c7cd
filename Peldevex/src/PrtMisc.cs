/*
 * Lets the user pick a report from a fixed two-level tree, shows it as HTML in the embedded
 * browser, and prints it or exports the same data as Shift_JIS CSV. Selecting a leaf runs
 * CreateView, which has CreateHtml build a table, fill the print template, write it to a file, and
 * then navigates the browser to that file. btnCsv_Click does not read the HTML; it rebuilds the
 * rows from the same sources (the tanto pairs from MakeTantoMisc, the MasterService lists, the
 * PeldevexCache services). The two key handlers share m_isPrinted and m_skiponce to control
 * repeated F2 printing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;

using SynoTec;
using SynoTec.View;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SynoTec.Util;

namespace Peldevex {
    /// <summary>
    /// いろいろ印刷（専任ヘルパー、一覧表）
    /// </summary>
    public partial class PrtMisc : Form {

        /// <summary>
        /// Set by the first F2 print. After that, every F2 asks for confirmation before printing.
        /// Nothing in this class resets it, so the confirmation stays for the life of the form.
        /// </summary>
        private bool m_isPrinted;	// 制御用
        /// <summary>
        /// Set when F2 is handled on the browser so that the next browser PreviewKeyDown is
        /// ignored. The form-level handler neither reads nor sets it.
        /// </summary>
        private bool m_skiponce;	// 制御用

        public PrtMisc() {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            // ExpandAll, the cancelled BeforeCollapse and the hidden plus/minus glyphs together
            // keep every report node visible at all times.
            treeView1.ExpandAll();
        }

        #region ボタン

        /// <summary>
        /// The view is built first. The print template is created afterwards, and only when the
        /// print settings ask for it.
        /// </summary>
        private void PrtMisc_Load(object sender, EventArgs e) {
            CreateView();
            if (SkdBuilder.PrintSettings.UsePrintTemplate) {
                PrtUtil.MakePrintTemplate();
            }
        }

        /// <summary>
        /// [印刷プレビュー] ボタン
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e) {
            // Previews whatever document the browser currently holds, which may be blank or an
            // earlier report.
            PrtUtil.ShowPrintPreview(webBrowser1);
        }

        /// <summary>
        /// [閉じる] ボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        /// <summary>
        /// [CSV出力] ボタン
        /// </summary>
        private void btnCsv_Click(object sender, EventArgs e) {
            // The group nodes "node0" and "node1" have no report. Returning here means no save
            // dialog is shown for them.
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Name.StartsWith("node")) {
                return;
            }

            string filename = null;
            StringBuilder sb = new StringBuilder();
            switch (treeView1.SelectedNode.Name) {
                case "tantoByRiy": {
                    filename = "専任ヘルパー";
                    sb.Append("利用者名,ヘルパー名\r\n");
                    // Tanto rows are grouped by the Riyou object returned from the cache, and
                    // groups are sorted by client kana. Inside each group, pairs are kept only
                    // when both sides have nouse == 0, and helpers are sorted by kana. Example:
                    // rows (A,X), (A,Y), (B,X) with Y.nouse = 1 give the lines "A,X" and "B,X". A
                    // client whose pairs are all filtered out writes no line.
                    foreach (var n in MakeTantoMisc().GroupBy(n => n.r).OrderBy(g => g.Key.kana).Select(g => new { Key = g.Key, Data = g.Where(n => n.r.nouse == 0 && n.h.nouse == 0).Select(n => n.h).OrderBy(n => n.kana) })) {
                        foreach (var s in n.Data) {
                            // name1 and name2 are concatenated with no separator to form the full
                            // name.
                            sb.Append(n.Key.name1).Append(n.Key.name2).Append(',');
                            sb.Append(s.name1).Append(s.name2).Append("\r\n");
                        }
                    }
                    break;
                }
                case "tantoByHlp": {
                    filename = "専任ヘルパー";
                    sb.Append("ヘルパー名,利用者名\r\n");
                    // Mirrors the previous case with the roles swapped. Groups are keyed by
                    // helper, and the filtered clients inside each group are sorted by kana.
                    foreach (var n in MakeTantoMisc().GroupBy(n => n.h).OrderBy(g => g.Key.kana).Select(g => new { Key = g.Key, Data = g.Where(n => n.r.nouse == 0 && n.h.nouse == 0).Select(n => n.r).OrderBy(n => n.kana) })) {
                        foreach (var s in n.Data) {
                            sb.Append(n.Key.name1).Append(n.Key.name2).Append(',');
                            sb.Append(s.name1).Append(s.name2).Append("\r\n");
                        }
                    }
                    break;
                }
                case "listRiy": {
                    filename = "利用者一覧";
                    sb.Append("利用者名,カタカナ,検索用\r\n");
                    foreach (var n in MasterService.InitRiyList(1)[0]) {
                        sb.Append(n.GetName()).Append(',');
                        sb.Append(n.kana).Append(',');
                        sb.Append(n.psbcd).Append("\r\n");
                    }
                    break;
                }
                case "listHlp": {
                    filename = "ヘルパー一覧";
                    sb.Append("ヘルパー名,カタカナ,検索用\r\n");
                    foreach (var n in MasterService.InitHlpList(1)[0]) {
                        sb.Append(n.GetName()).Append(',');
                        sb.Append(n.kana).Append(',');
                        sb.Append(n.user).Append("\r\n");
                    }
                    break;
                }
                case "listSrv": {
                    filename = "利用者向け項目一覧";
                    sb.Append("項目名,項目名2,検索用\r\n");
                    // Services are read by index from 0 to GetSrvNum() - 1. The count is fetched
                    // again on every pass.
                    for (int i = 0; i < PeldevexCache.GetSrvNum(); i++) {
                        Service srv = PeldevexCache.GetServiceByNo(i);
                        sb.Append(srv.txtL).Append(',');
                        sb.Append(srv.txtS).Append(',');
                        sb.Append(srv.code).Append("\r\n");
                    }
                    break;
                }
                case "listOth": {
                    filename = "ヘルパー向け項目一覧";
                    sb.Append("項目名,検索用\r\n");
                    // The helper-facing items come from InitRiyList(3), not from the helper list,
                    // and their search column is seqcd.
                    foreach (var n in MasterService.InitRiyList(3)[0]) {
                        sb.Append(n.GetName()).Append(',');
                        sb.Append(n.seqcd).Append("\r\n");
                    }
                    break;
                }
                default: {
                    break;
                }
            }
            // The dialog also opens for an unmatched node name. In that case filename is null and
            // the content is empty.
            using (SaveFileDialog dlg = new SaveFileDialog()) {
                dlg.FileName = filename;
                dlg.Filter = "CSV ファイル (*.csv)|*.csv|すべてのファイル (*.*)|*.*";
                if (dlg.ShowDialog() == DialogResult.OK) {
                    // Output is encoded as Shift_JIS. Disposing the writer also closes the stream
                    // returned by OpenFile.
                    using (StreamWriter sw = new StreamWriter(dlg.OpenFile(), Encoding.GetEncoding("Shift_JIS"))) {
                        sw.Write(sb.ToString());
                    }
                }
            }
        }

        #region TreeView

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
            CreateView();
        }

        private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
            // Cancelling every collapse keeps the tree permanently expanded; see the constructor.
            e.Cancel = true;
        }

        #endregion

        #region キーイベント

        /// <summary>
        /// [F2] キー wb以外
        /// </summary>
        private void PrtMisc_KeyDown(object sender, KeyEventArgs e) {
            // The first F2 prints straight away. Later presses show an OK/Cancel prompt whose
            // default button is Cancel, so pressing Enter by mistake does not reprint. Escape goes
            // through the Close button handler.
            if (e.KeyCode == Keys.F2) {
                if (!m_isPrinted) {
                    m_isPrinted = true;
                } else {
                    DialogResult ret = MessageBox.Show("同じファイルを印刷しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (ret == DialogResult.Cancel) {
                        return;
                    }
                }
                webBrowser1.Print();
            } else if (e.KeyCode == Keys.Escape) {
                btnClose_Click(btnClose, EventArgs.Empty);
            }
        }

        /// <summary>
        /// [F2] キー wb上
        /// </summary>
        private void webBrowser1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e) {
            // Key handler for key presses made while the browser has focus. A pending skip
            // consumes exactly one event, whatever the key.
            if (m_skiponce) {
                m_skiponce = false;	// キーイベント1回だけスキップ
                return;
            }

            if (e.KeyCode == Keys.F2) {
                // The flag is set before the confirmation prompt. If the user cancels, it stays
                // set, and the next key pressed on the browser is ignored.
                m_skiponce = true;	// 印刷ダイアログ中のイベント1回をスキップ
                if (!m_isPrinted) {
                    m_isPrinted = true;
                } else {
                    DialogResult ret = MessageBox.Show("同じファイルを印刷しますか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
                    if (ret == DialogResult.Cancel) {
                        return;
                    }
                }
                webBrowser1.Print();
            } else if (e.KeyCode == Keys.Escape) {
                btnClose_Click(btnClose, EventArgs.Empty);
            }
        }

        #endregion

        #endregion

        #region / private 関数 /

        private void CreateView() {
            // With nothing selected, the browser is cleared to a blank page.
            if (treeView1.SelectedNode == null) {
                webBrowser1.Navigate("about:blank");
                return;
            }

            // A group node leaves the page currently shown unchanged.
            if (treeView1.SelectedNode.Name.StartsWith("node")) {
                return;
            }

            // The template path is relative, so it resolves against the process's current
            // directory. The output goes under PrtUtil.PERSONAL_DIR and is overwritten on every
            // selection.
            string input = @"template\normal.tpl.html";
            string output = Path.Combine(PrtUtil.PERSONAL_DIR, @"selrodor\peldevex\normal.html");

            CreateHtml(input, output, treeView1.SelectedNode.Name);

            // The browser loads the file that CreateHtml has just written, so the file must be
            // complete before this call.
            webBrowser1.Navigate(output);
        }

        /// <summary>
        /// Each case opens its own table and header row. The shared tail closes the table and
        /// substitutes %%TITLE%%, %%CSS%% and %%CALBODY%% into the template via MakeFilledFile. For
        /// an unknown type, the body is just "&lt;/table&gt;" and the title is null.
        /// </summary>
        private static void CreateHtml(string input, string output, string type) {
            string title = null;
            StringBuilder sb = new StringBuilder();
            Dictionary<string, string> d = new Dictionary<string, string>();
            switch (type) {
                case "tantoByRiy": {
                    title = "専任ヘルパー";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>利用者名</th>\r\n<th>ヘルパー名</th>\r\n</tr>\r\n");
                    // Uses the same grouping, filtering and ordering as the CSV export. The first
                    // row of each group carries the key name in a cell spanning all of the group's
                    // rows. Example: client A with helpers X, Y and Z gives "<td
                    // rowspan=3>A</td><td>X</td>", then two rows that each hold only the Y or Z
                    // cell.
                    foreach (var n in MakeTantoMisc().GroupBy(n => n.r).OrderBy(g => g.Key.kana).Select(g => new { Key = g.Key, Data = g.Where(n => n.r.nouse == 0 && n.h.nouse == 0).Select(n => n.h).OrderBy(n => n.kana) })) {
                        bool first = false;
                        foreach (var s in n.Data) {
                            if (!first) {
                                first = true;
                                sb.Append("<tr>\r\n<td");
                                // Count() enumerates the filtered, sorted query again. This
                                // happens only once per group, on its first row.
                                sb.Append(" rowspan=").Append(n.Data.Count());
                                sb.Append(">");
                                sb.Append(n.Key.name1).Append(n.Key.name2);
                                sb.Append("</td>\r\n");
                            } else {
                                sb.Append("<tr>\r\n");
                            }
                            sb.Append("<td>");
                            sb.Append(s.name1).Append(s.name2);
                            sb.Append("</td>\r\n</tr>\r\n");
                        }
                    }
                    break;
                }
                case "tantoByHlp": {
                    title = "専任ヘルパー";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>ヘルパー名</th>\r\n<th>利用者名</th>\r\n</tr>\r\n");
                    foreach (var n in MakeTantoMisc().GroupBy(n => n.h).OrderBy(g => g.Key.kana).Select(g => new { Key = g.Key, Data = g.Where(n => n.r.nouse == 0 && n.h.nouse == 0).Select(n => n.r).OrderBy(n => n.kana) })) {
                        bool first = false;
                        foreach (var s in n.Data) {
                            if (!first) {
                                first = true;
                                sb.Append("<tr>\r\n<td");
                                sb.Append(" rowspan=").Append(n.Data.Count());
                                sb.Append(">");
                                sb.Append(n.Key.name1).Append(n.Key.name2);
                                sb.Append("</td>\r\n");
                            } else {
                                sb.Append("<tr>\r\n");
                            }
                            sb.Append("<td>");
                            sb.Append(s.name1).Append(s.name2);
                            sb.Append("</td>\r\n</tr>\r\n");
                        }
                    }
                    break;
                }
                case "listRiy": {
                    title = "利用者一覧";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>利用者名</th>\r\n<th>検索用</th>\r\n</tr>\r\n");
                    foreach (var n in MasterService.InitRiyList(1)[0]) {
                        sb.Append("<tr>\r\n");
                        // The display name and the kana share one cell, separated by a line break.
                        sb.Append("<td>").Append(n.GetName()).Append("<br>").Append(n.kana).Append("</td>\r\n");
                        sb.Append("<td>").Append(n.psbcd).Append("</td>\r\n");
                        sb.Append("</tr>\r\n");
                    }
                    break;
                }
                case "listHlp": {
                    title = "ヘルパー一覧";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>ヘルパー名</th>\r\n<th>検索用</th>\r\n</tr>\r\n");
                    foreach (var n in MasterService.InitHlpList(1)[0]) {
                        sb.Append("<tr>\r\n");
                        sb.Append("<td>").Append(n.GetName()).Append("<br>").Append(n.kana).Append("</td>\r\n");
                        sb.Append("<td>").Append(n.user).Append("</td>\r\n");
                        sb.Append("</tr>\r\n");
                    }
                    break;
                }
                case "listSrv": {
                    title = "利用者向け項目一覧";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>項目名</th>\r\n<th>検索用</th>\r\n</tr>\r\n");
                    for (int i = 0; i < PeldevexCache.GetSrvNum(); i++) {
                        Service srv = PeldevexCache.GetServiceByNo(i);
                        sb.Append("<tr>\r\n");
                        // txtL and txtS share one cell, matching the two name columns of the CSV
                        // export.
                        sb.Append("<td>").Append(srv.txtL).Append("<br>").Append(srv.txtS).Append("</td>\r\n");
                        sb.Append("<td>").Append(srv.code).Append("</td>\r\n");
                        sb.Append("</tr>\r\n");
                    }
                    break;
                }
                case "listOth": {
                    title = "ヘルパー向け項目一覧";
                    sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>項目名</th>\r\n<th>検索用</th>\r\n</tr>\r\n");
                    foreach (var n in MasterService.InitRiyList(3)[0]) {
                        sb.Append("<tr>\r\n");
                        sb.Append("<td>").Append(n.GetName()).Append("</td>\r\n");
                        sb.Append("<td>").Append(n.seqcd).Append("</td>\r\n");
                        sb.Append("</tr>\r\n");
                    }
                    break;
                }
                default: {
                    break;
                }
            }
            sb.Append("</table>");

            d["%%TITLE%%"] = title;
            // The stylesheet is referenced by a bare file name, so it is looked up relative to the
            // generated file's folder.
            d["%%CSS%%"] = "styles.css";
            d["%%CALBODY%%"] = sb.ToString();
            PrtUtil.MakeFilledFile(input, output, d);
        }

        #endregion

        /// <summary>
        /// "SELECT riy,hlp FROM tanto"
        /// </summary>
        private static List<TantoMisc> MakeTantoMisc() {
            List<TantoMisc> list = new List<TantoMisc>();
            // Returns one entry per tanto row. The ids are resolved to client and helper objects
            // through PeldevexCache, not by a join.
            string sql = "SELECT riy,hlp FROM tanto";
            // Both the connection and the reader are disposed when the loop ends. Column 0 is read
            // as the client id and column 1 as the helper id, both as Int32. The list keeps the
            // order returned by the query, and the callers sort it.
            using (PeldevexDbCore db = new PeldevexDbCore(PeldevexUtil.peldevex_config)) {
                using (PeldevexDbCoreReader reader = db.GetSqlReader(sql)) {
                    while (reader.Read()) {
                        list.Add(new TantoMisc() {
                            r = PeldevexCache.GetRiyouByID(reader.GetInt32(0)),
                            h = PeldevexCache.GetHelperByID(reader.GetInt32(1))
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Holds one resolved tanto pair. The LINQ queries above group on r or h directly, so
        /// grouping depends on how these objects compare.
        /// </summary>
        private class TantoMisc {
            internal Riyou r;
            internal Helper h;
        }

    }
}
