using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using Peldevex;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model;
using SynoTec.Util;
using Xunit;
using static Tests.Reflect;

namespace Tests
{
    /// <summary>
    /// Master maintenance (専任ヘルパー, groups, CSV import, holidays) and the settings menu, through
    /// the code their screens call. "Next start" re-runs the static constructors that load the
    /// groups and the print settings once per process.
    /// </summary>
    [Collection("db")]
    public class MasterSettingsTests
    {
        public MasterSettingsTests()
        {
            TestDb.Reset();
        }

        static void NextStart(Type t) { t.TypeInitializer.Invoke(null, null); }

        /// <summary>The column dialog with its preselected fields, confirmed with OK.</summary>
        static DataTable Columns(string csv, MasterCsv.ModeType mode, int firstId)
        {
            var dt = MasterCsv.CsvToDataTable(csv, firstId);
            using (var dlg = new MasterCsv(mode) { DataTable = dt })
            {
                dlg.SetColumn(mode);
                Call(dlg, "button1_Click", dlg, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            return dt;
        }

        [Fact]
        public void HelperCsvIsNumberedFromTheNextFreeIdAndItsPasswordLogsIn()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'既存','7',32)");
            const string csv = "佐藤,花子,サトウ,ハナコ,hanako@example.jp,早番,pw1\r\n鈴木,一郎,ｽｽﾞｷ,,,\"遅番,\"\"夜\"\"\",pw2\r\n";

            MasterCsv.ImportData(MasterCsv.ModeType.Helper, Columns(csv, MasterCsv.ModeType.Helper, HelperEx.GetNewId()));
            TestDb.BuildCaches();

            var sato = PeldevexCache.GetHelperByCode("8");
            Assert.Equal("佐藤花子", sato.name1 + sato.name2);
            Assert.Equal("ｻﾄｳ ﾊﾅｺ", sato.kana);
            Assert.Equal("hanako@example.jp", sato.mail);
            Assert.Equal(32, sato.level);
            var suzuki = PeldevexCache.GetHelperByCode("9");
            Assert.Equal("遅番,\"夜\"", suzuki.memo);
            Assert.Equal("ｽｽﾞｷ", suzuki.kana);
            string error;
            Assert.Equal(sato.id, Login.CheckLogin("8", "pw1", out error));
        }

        [Fact]
        public void MalformedLineStopsTheImportBeforeAnythingIsAdded()
        {
            var ex = Assert.Throws<ApplicationException>(() =>
                MasterCsv.CsvToDataTable("田中,次郎\r\n\"未完,三郎\r\n山本,四郎\r\n", HelperEx.GetNewId()));
            Assert.Equal("\"が不正です", ex.Message);

            // A client whose chosen ID column is not a number: none of the lines is added.
            var riyous = Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM riyou"));
            var dt = MasterCsv.CsvToDataTable("1001,山田,太郎\r\nX2,川口,春子\r\n", RiyouEx.GetNewId());
            dt.Columns[1].ColumnName = MasterCsv.COL_RIYOU[0];
            dt.Columns[2].ColumnName = MasterCsv.COL_RIYOU[1];
            Assert.Throws<FormatException>(() => MasterCsv.ImportData(MasterCsv.ModeType.Riyou, dt));
            Assert.Equal(riyous, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM riyou")));

            MasterCsv.ImportData(MasterCsv.ModeType.Riyou, Columns("山田,太郎,ヤマダ,タロウ,一階\r\n", MasterCsv.ModeType.Riyou, RiyouEx.GetNewId()));
            Assert.Equal("山田", TestDb.Scalar("SELECT name1 FROM riyou WHERE psbcd=1"));
        }

        [Fact]
        public void DedicatedHelpersOfAClientAreReplacedAndLeftOutOfTheChoices()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,kana,level) VALUES (2,'佐藤','ｻﾄｳ',32),(3,'鈴木','ｽｽﾞｷ',80);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);");

            VariousService.SaveTanto(5, new[] { 3, 2 });
            Assert.Equal(new[] { 2, 3 }, UserService.GetTantoHelpers(5).Select(h => h.id).OrderBy(h => h));
            Assert.Empty(UserService.GetHelpers("2,3"));
            Assert.True(VariousService.IsTanto(5, 3));

            VariousService.SaveTanto(5, new[] { 2 });
            Assert.Equal(new[] { 2 }, UserService.GetTantoHelpers(5).Select(h => h.id));
            Assert.Equal(new[] { 3 }, UserService.GetHelpers("2").Select(h => h.id));
        }

        [Fact]
        public void NewGroupItsMembersAndCrossHelperAreThereAtTheNextStart()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'佐藤','h2',32),(3,'鈴木','h3',64),(4,'高橋','h4',80);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);");
            TestDb.BuildCaches();
            NextStart(typeof(PeldevexRoleManager));
            try
            {
                // GrpNew: a name and a leader
                PeldevexRoleManager.groups.Add(new Groups { name = "北", leader = 3 });
                PeldevexRoleManager.SaveGroups();
                // GrpMenu: its members and the client helper 2 looks after
                var g = PeldevexRoleManager.groups.Single();
                g.hlps = new[] { new HelperGroup { grp = g.id, hlp = 2 } };
                g.riys = new[] { new RiyouGroup { grp = g.id, riy = 5 } };
                PeldevexRoleManager.tantoGroup = new List<TantoGroup> { new TantoGroup { hlp = 2, riy = 5 } };
                PeldevexRoleManager.SaveGroups();
                PeldevexRoleManager.SaveTantoGroup();
                // GrpCross offers the leaders in no group; helper 4 is set across the group
                Assert.Equal(new[] { 4 }, PeldevexRoleManager.GetHelperBy(64, 80, 96).Select(h => h.id).Except(PeldevexRoleManager.GetGroupHelpers(true)));
                PeldevexRoleManager.leaderGroup = new List<LeaderGroup> { new LeaderGroup { grp = g.id, hlp = 4 } };
                PeldevexRoleManager.SaveLeaderGroup();

                NextStart(typeof(PeldevexRoleManager));
                var back = PeldevexRoleManager.groups.Single();
                Assert.Equal("北", back.name);
                Assert.Equal(3, back.leader);
                Assert.Equal(new[] { 2 }, back.hlps.Select(h => h.hlp));
                Assert.Equal(new[] { 5 }, back.riys.Select(r => r.riy));
                Assert.Equal(2, PeldevexRoleManager.tantoGroup.Single().hlp);
                Assert.Equal(new[] { back.id }, PeldevexRoleManager.GetGroupId(4));
                Assert.Equal(new[] { 2, 3 }, PeldevexRoleManager.GetGroupHelpers(true).OrderBy(h => h));
                Assert.Equal(new[] { 2, 3, 4 }, PeldevexRoleManager.GetGroupHelpers(false).OrderBy(h => h));
            }
            finally
            {
                TestDb.Exec("DELETE FROM leadergroup; DELETE FROM tantogroup; DELETE FROM helpergroup; DELETE FROM riyougroup; DELETE FROM `groups`");
                NextStart(typeof(PeldevexRoleManager));
            }
        }

        [Fact]
        public void HolidaysFromAnIcsUrlAreSavedOverTheStoredOnes()
        {
            TestDb.Exec("INSERT INTO holiday (ymd,text) VALUES (20270101,'正月'),(20270505,'こどもの日')");
            const string ics = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" +
                "BEGIN:VEVENT\r\nDTSTART;VALUE=DATE:20270101\r\nSUMMARY:元日\r\nEND:VEVENT\r\n" +
                "BEGIN:VEVENT\r\nDTSTART;VALUE=DATE:20270111\r\nSUMMARY:成人の日\r\nEND:VEVENT\r\n" +
                "BEGIN:VEVENT\r\nDTSTART:20270115T090000Z\r\nSUMMARY:会議\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            using (var http = new IcsServer(ics))
            {
                // MasViewHol: the stored days, then the fetched ones over them, then 保存
                var pre = CalendarService.InitializeCalendarData();
                using (var cal = new CheckBoxCalendar())
                {
                    cal.AddRange(pre);
                    cal.AddRange(CheckBoxCalendarUtil.GetEventsFromIcs(http.Url + "hol.ics"));
                    CalendarService.SmartSave(cal.GetAllData(), pre);
                }
                Assert.Throws<WebException>(() => CheckBoxCalendarUtil.GetEventsFromIcs(http.Url + "none.ics"));
            }
            Assert.Equal(new[] { "20270101 元日", "20270111 成人の日", "20270505 こどもの日" },
                CalendarService.InitializeCalendarData().Select(b => b.ymd + " " + b.summary));
        }

        [Fact]
        public void PagesChangedInTheSettingsMenuAreSavedOnOkAndUnopenedPagesKeepTheirValues()
        {
            var cwd = Environment.CurrentDirectory;
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // config.xml is written to, and version.txt read from, the working directory: the program's folder
                var bin = Path.GetDirectoryName(new Uri(typeof(PeldevexUtil).Assembly.CodeBase).LocalPath);
                File.Copy(Path.Combine(bin, "version.txt"), Path.Combine(dir, "version.txt"));
                Directory.SetCurrentDirectory(dir);
                PeldevexUtil.peldevex_config2.InterScdMin = 5;
                PeldevexUtil.SavePeldevexConfig();
                NextStart(typeof(SkdBuilder));

                using (var menu = new CfgMenu())
                {
                    menu.Show();
                    var panel = Field<Panel>(menu, "userControlPanel");
                    menu.SetControlPanel("セキュリティ");
                    var sec = panel.Controls.Cast<Control>().Single();
                    Assert.Equal("30", Field<TextBox>(sec, "textBoxAutoLock").Text);
                    Field<CheckBox>(sec, "checkBoxHideLogin").Checked = true;
                    Field<TextBox>(sec, "textBoxAutoLock").Text = "45";
                    menu.SetControlPanel("印刷形式");
                    var prt = panel.Controls.Cast<Control>().Single();
                    Field<NumericUpDown>(prt, "numericTimeInterval").Value = 30;
                    Field<TextBox>(prt, "textBoxLogo").Text = "_a";
                    // the information page shows the version and the free space of the program's drive
                    menu.SetControlPanel("情報");
                    var info = panel.Controls.Cast<Control>().Single();
                    Assert.StartsWith("かいすけ Ver." + File.ReadAllText("version.txt"), Field<Label>(info, "labelVer").Text);
                    Assert.Contains("HDD空き容量: ", Field<Label>(info, "labelSys").Text);
                    Call(menu, "acceptButton_Click", menu, EventArgs.Empty);
                }

                // next start
                PeldevexConfig cfg;
                using (var fs = File.OpenRead(Path.Combine(dir, PeldevexUtil.CFG_FILE)))
                    cfg = (PeldevexConfig)new XmlSerializer(typeof(PeldevexConfig)).Deserialize(fs);
                Assert.True(cfg.HideLogin);
                Assert.Equal(TestDb.Name, cfg.DbParam1);
                var s = (PeldevexSetting)new DbSerializer(typeof(PeldevexSetting)).Deserialize();
                Assert.True(s.HideLogin);
                Assert.Equal(45, s.MinForAutoLock);
                Assert.Equal(5, s.InterScdMin);
                NextStart(typeof(SkdBuilder));
                Assert.Equal(30, SkdBuilder.PrintSettings.TimeInterval);
                Assert.Equal("_a", SkdBuilder.PrintSettings.LogoNameAppend);
                Assert.Equal(new PrintSettings().ColumnSpan, SkdBuilder.PrintSettings.ColumnSpan);
            }
            finally
            {
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
                TestDb.Reset();
                NextStart(typeof(SkdBuilder));
            }
        }

        /// <summary>Serves one iCalendar text on 127.0.0.1; other paths answer 404.</summary>
        sealed class IcsServer : IDisposable
        {
            readonly HttpListener listener = new HttpListener();
            public readonly string Url;

            public IcsServer(string ics)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)probe.LocalEndpoint).Port);
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                var body = Encoding.UTF8.GetBytes(ics);
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var c = listener.GetContext();
                            if (c.Request.Url.AbsolutePath == "/hol.ics")
                                c.Response.OutputStream.Write(body, 0, body.Length);
                            else
                                c.Response.StatusCode = 404;
                            c.Response.Close();
                        }
                    }
                    catch (Exception) { }
                }) { IsBackground = true }.Start();
            }

            public void Dispose() { listener.Close(); }
        }
    }
}
