using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Peldevex;
using SynoTec.Util;
using Xunit;
using static Tests.Reflect;

namespace Tests
{
    // The print jobs of the main menu's screens, run through the screens' own methods on forms
    // that are never shown: the HTML page under selrodor\peldevex\ and the CSV saved through the
    // save dialog are what each job leaves.
    [Collection("db")]
    public class PrintJobTests
    {
        static readonly DateTime Soon = DateTime.Today.AddDays(10), Later = DateTime.Today.AddDays(70);

        public PrintJobTests()
        {
            TestDb.Reset();
            TestDb.Exec("INSERT INTO service (code, txtS, txtL) VALUES ('HK', '身体', '身体介護');" +
                "INSERT INTO riyou (id, name1, name2, kana, psbcd) VALUES (7, '山田', '花子', 'やまだ', 1001), (8, '田中', '次郎', 'たなか', 1002);" +
                "INSERT INTO riyou (id, name1, kana, psbcd, seqcd) VALUES (20, '会議', '', -1, 'KG');" +
                "INSERT INTO helper (id, name1, name2, kana, user, level) VALUES (5, '佐藤', '一郎', 'さとう', 'sato', 32);" +
                "INSERT INTO tanto (riy, hlp) VALUES (7, 5);" +
                "INSERT INTO scd (id, ymd, riy, srv, sthm, edhm) VALUES (11, 20260310, 7, 'HK', 930, 1100);" +
                "INSERT INTO scdsub (scd, hlp, seiq) VALUES (11, 5, 1);");
            TestDb.Exec(string.Format("INSERT INTO riyousub (riy, srv, stymd, edymd, sikyu) VALUES (7, 'HK', 20260101, {0:yyyyMMdd}, 600), (8, 'HK', 20260101, {1:yyyyMMdd}, 90)", Soon, Later));
            TestDb.BuildCaches();
        }

        static string Page(string name)
        {
            return PrtUtil.ReadFile(Path.Combine(PrtUtil.PERSONAL_DIR, @"selrodor\peldevex\" + name));
        }

        /// <summary>
        /// Runs a job that asks where to save its CSV: the save dialog is answered with a new file
        /// once it shows the suggested name. Returns the saved file read as Shift_JIS.
        /// </summary>
        static string SaveCsv(string suggested, Action job)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".csv");
            var timer = new Timer { Interval = 100 };
            int ticks = 0;
            timer.Tick += (s, e) => {
                // A dialog that never shows the suggested name is closed, and the test fails below.
                if (++ticks > 100) {
                    timer.Stop();
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close();
                    return;
                }
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) {
                    var box = Descendants(f).OfType<ComboBox>().FirstOrDefault(c => c.Text == suggested);
                    if (box != null && f.AcceptButton != null) {
                        timer.Stop();
                        box.Text = path;
                        f.AcceptButton.PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
            try {
                job();
            }
            finally {
                timer.Dispose();
            }
            Assert.True(File.Exists(path), "the save dialog was not answered");
            var csv = File.ReadAllText(path, Encoding.GetEncoding("Shift_JIS"));
            File.Delete(path);
            return csv;
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control c)
        {
            foreach (Control child in c.Controls) {
                yield return child;
                foreach (var d in Descendants(child)) yield return d;
            }
        }

        // いろいろ印刷: each list of the tree is written to normal.html and saved as CSV.
        [Theory]
        [InlineData("tantoByRiy", "専任ヘルパー", "<td rowspan=1>山田花子</td>", "利用者名,ヘルパー名\r\n山田花子,佐藤一郎\r\n")]
        [InlineData("tantoByHlp", "専任ヘルパー", "<td rowspan=1>佐藤一郎</td>", "ヘルパー名,利用者名\r\n佐藤一郎,山田花子\r\n")]
        [InlineData("listRiy", "利用者一覧", "<td>山田 花子<br>やまだ</td>", "利用者名,カタカナ,検索用\r\n田中 次郎,たなか,1002\r\n山田 花子,やまだ,1001\r\n")]
        [InlineData("listHlp", "ヘルパー一覧", "<td>sato</td>", "ヘルパー名,カタカナ,検索用\r\n佐藤 一郎,さとう,sato\r\n")]
        [InlineData("listSrv", "利用者向け項目一覧", "<td>身体介護<br>身体</td>", "身体介護,身体,HK\r\n")]
        [InlineData("listOth", "ヘルパー向け項目一覧", "<td>会議</td>", "項目名,検索用\r\n会議,KG\r\n")]
        public void MiscList(string node, string title, string row, string csv)
        {
            using (var prt = new PrtMisc()) {
                var tree = Field<TreeView>(prt, "treeView1");
                tree.SelectedNode = tree.Nodes.Find(node, true).Single();
                Call(prt, "CreateView");
                var html = Page("normal.html");
                Assert.Contains("<title>" + title + "</title>", html);
                Assert.Contains(row, html);

                var file = SaveCsv(title, () => Call(prt, "btnCsv_Click", null, EventArgs.Empty));
                Assert.EndsWith(csv, file);
            }
        }

        // まとめて印刷 → CSV出力: the list shows who has visits (helpers with their level), and
        // each of the four modes writes the checked people's or days' visits.
        [Theory]
        [InlineData(0, 0, "利用者", "山田花子", "", "利用者,年月日,開始,終了,サービス,ヘルパー\r\n山田花子,20260310,9:30,11:00,身体介護,佐藤一郎\r\n")]
        [InlineData(0, 1, "ヘルパー", "佐藤一郎", "一般", "ヘルパー,年月日,開始,終了,サービス,利用者\r\n佐藤一郎,20260310,9:30,11:00,身体介護,山田花子\r\n")]
        [InlineData(1, 0, "利用者リスト", "10日 (火)", "1人", "年月日,利用者,開始,終了,サービス,ヘルパー\r\n2026/3/10,山田花子,9:30,11:00,身体介護,佐藤一郎\r\n")]
        [InlineData(1, 1, "ヘルパーリスト", "10日 (火)", "1人", "年月日,ヘルパー,開始,終了,サービス,利用者\r\n2026/3/10,佐藤一郎,9:30,11:00,身体介護,山田花子\r\n")]
        public void BulkCsv(int mode, int type, string suggested, string name, string note, string csv)
        {
            using (var prt = new PrtMenu(2026, 3)) {
                Field<ComboBox>(prt, "comboMode").SelectedIndex = mode;
                Field<ComboBox>(prt, "comboType").SelectedIndex = type;
                var item = Field<ListView>(prt, "listView1").Items.Cast<ListViewItem>().Single();
                Assert.Equal(name, item.Text);
                Assert.Equal(note, item.SubItems[2].Text);

                Call(prt, "btnAll_Click", null, EventArgs.Empty);
                Assert.Equal(csv, SaveCsv(suggested, () => Call(prt, "btnCsv_Click", null, EventArgs.Empty)));
            }
        }

        // サービス期限チェック: grants ending within the chosen period, in order of their end date.
        [Fact]
        public void ExpiringGrants()
        {
            using (var prt = new PrtSrvLimit()) {
                Call(prt, "PrtSrvLimit_Load", null, EventArgs.Empty);
                var html = Page("srvlimit.html");
                Assert.Contains("<td>山田 花子</td>\r\n<td>身体介護</td>\r\n<td>2026/01/01</td>\r\n<td>" + Soon.ToString("yyyy/MM/dd") + "</td>\r\n<td>10:00</td>", html);
                Assert.DoesNotContain("田中", html);

                Field<ComboBox>(prt, "comboLimit").SelectedIndex = 3;
                html = Page("srvlimit.html");
                Assert.True(html.IndexOf("山田 花子") < html.IndexOf("田中 次郎"));
                Assert.Contains("<td>1:30</td>", html);
            }
        }
    }
}
