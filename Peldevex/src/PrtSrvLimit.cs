/*
 * Lists service grants ending within a chosen period as a table on an HTML page and shows it in
 * the embedded browser. Setting the period list in Load raises its change event, which calls
 * CreateView; the same happens on every later choice. CreateView turns the choice into a yyyymmdd
 * cutoff, filters the expire list, and has CreateHtml fill the template and write one fixed file,
 * which is then loaded. The work runs on the UI thread, so the page is ready when the call
 * returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using SynoTec;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex {
    /// <summary>
    /// サービス期限チェック（支給決定の期限が近い利用者の一覧）
    /// </summary>
    public partial class PrtSrvLimit : Form {

        public PrtSrvLimit() {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);
        }

        private void PrtSrvLimit_Load(object sender, EventArgs e) {
            // The print template is prepared only when the setting is on, as in PrtMisc.
            if (SkdBuilder.PrintSettings.UsePrintTemplate) {
                PrtUtil.MakePrintTemplate();
            }
            // Selecting the first period builds the page through comboLimit_SelectedIndexChanged.
            comboLimit.SelectedIndex = 0;
        }

        /// <summary>
        /// Each change rewrites the same output file and reloads it.
        /// </summary>
        private void comboLimit_SelectedIndexChanged(object sender, EventArgs e) {
            CreateView();
        }

        /// <summary>
        /// [印刷プレビュー] ボタン
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e) {
            PrtUtil.ShowPrintPreview(webBrowser1);
        }

        /// <summary>
        /// [閉じる] ボタン
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) {
            Close();
        }

        private void PrtSrvLimit_KeyDown(object sender, KeyEventArgs e) {
            // F2 is not gated here because the page is built synchronously before any key can
            // arrive.
            if (e.KeyCode == Keys.F2) {
                webBrowser1.Print();
            } else if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void CreateView() {
            string input = @"template\normal.tpl.html";
            // Every period choice writes this one file under the personal folder.
            string output = Path.Combine(PrtUtil.PERSONAL_DIR, @"selrodor\peldevex\srvlimit.html");

            // 0: 1か月以内 1: 2か月以内 2: 3か月以内 3: すべて. Grants already expired are listed too.
            int limit = PeldevexUtil.INDEFINITE_YMD;
            // Index 3 and -1 keep the no-limit value, so every entry whose end is at or before it
            // is listed.
            if (comboLimit.SelectedIndex >= 0 && comboLimit.SelectedIndex < 3) {
                // AddMonths clamps to the month's last day, e.g. from the 31st to a 30-day month
                // gives the 30th.
                var dt = DateTime.Today.AddMonths(comboLimit.SelectedIndex + 1);
                // Packing as year*10000 + month*100 + day makes integer order match calendar
                // order, so edymd can be compared directly.
                limit = dt.Year * 10000 + dt.Month * 100 + dt.Day;
            }

            // The comparison is inclusive, so a grant ending on the cutoff day is listed.
            CreateHtml(input, output, SkdUtil.GetExpireUserList().Where(n => n.edymd <= limit));
            webBrowser1.Navigate(output);
        }

        /// <summary>
        /// 期限の一覧を normal.tpl.html に入れてファイルに書き出す
        /// </summary>
        internal static void CreateHtml(string input, string output, IEnumerable<ExpireUser> list) {
            StringBuilder sb = new StringBuilder();
            // The header defines five columns; each row below must append five cells in the same
            // order.
            sb.Append("<table class=\"tbsrv\">\r\n<tr>\r\n<th>利用者名</th>\r\n<th>サービス</th>\r\n<th>開始日</th>\r\n<th>終了日</th>\r\n<th>支給量</th>\r\n</tr>\r\n");
            foreach (var n in list) {
                sb.Append("<tr>\r\n");
                sb.Append("<td>").Append(n.user.GetName()).Append("</td>\r\n");
                // A row without a service gets an empty cell.
                sb.Append("<td>").Append(n.service != null ? n.service.txtL : "").Append("</td>\r\n");
                sb.Append("<td>").Append(FormatYmd(n.stymd)).Append("</td>\r\n");
                sb.Append("<td>").Append(FormatYmd(n.edymd)).Append("</td>\r\n");
                sb.Append("<td>").Append(FormatSikyu(n)).Append("</td>\r\n");
                sb.Append("</tr>\r\n");
            }
            sb.Append("</table>");

            // Keys are the placeholder texts replaced in the template.
            Dictionary<string, string> d = new Dictionary<string, string>();
            d["%%TITLE%%"] = "サービス期限チェック";
            d["%%CSS%%"] = "styles.css";
            d["%%CALBODY%%"] = sb.ToString();
            PrtUtil.MakeFilledFile(input, output, d);
        }

        /// <summary>
        /// yyyymmdd を yyyy/mm/dd に（99999999 は期限なし）
        /// </summary>
        private static string FormatYmd(int ymd) {
            // A grant with no end date shows a blank cell.
            if (ymd == PeldevexUtil.INDEFINITE_YMD) {
                return "";
            }
            // ymd / 10000 is the year, ymd / 100 % 100 the month and ymd % 100 the day; month and
            // day are padded, so 3 becomes 03.
            return string.Format("{0}/{1:00}/{2:00}", ymd / 10000, ymd / 100 % 100, ymd % 100);
        }

        /// <summary>
        /// 支給量：回数のサービスは回、ほかは時間（分を h:mm に）。99999999 は未設定
        /// </summary>
        private static string FormatSikyu(ExpireUser n) {
            // An amount of 99999999 shows a blank cell.
            if (n.sikyu == 99999999) {
                return "";
            }
            if (n.service != null && n.service.sisetsu == 1) {
                return n.sikyu + "回";
            }
            // Minutes become h:mm with unpadded hours, e.g. 150 gives 2:30 and 1500 gives 25:00.
            return string.Format("{0}:{1:00}", n.sikyu / 60, n.sikyu % 60);
        }
    }
}
