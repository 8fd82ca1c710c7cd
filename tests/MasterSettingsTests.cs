/*
 * Drives master maintenance and the settings menu against the test database, mostly by calling the
 * screens' private handlers through Reflect's Field and Call instead of clicking. Small helpers
 * play the user's part: Columns confirms the CSV column dialog, Pick selects list rows, Answering
 * answers each modal window a handler opens, Fetch waits for an asynchronous holiday download, and
 * IcsServer serves that download locally. Each test starts from TestDb.Reset, and tests that
 * change process-wide state (static caches, config.xml, the working directory, the synchronization
 * context) put it back in finally so later tests in the db collection start clean.
 */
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

        /// <summary>
        /// Invoking the type initializer re-runs the static constructor, so static data is reloaded
        /// as on a fresh start; a type without a static constructor has a null TypeInitializer and
        /// this throws.
        /// </summary>
        static void NextStart(Type t) { t.TypeInitializer.Invoke(null, null); }

        /// <summary>The column dialog with its preselected fields, confirmed with OK.</summary>
        static DataTable Columns(string csv, MasterCsv.ModeType mode, int firstId)
        {
            // firstId is passed through from the caller, which takes it from GetNewId.
            var dt = MasterCsv.CsvToDataTable(csv, firstId);
            using (var dlg = new MasterCsv(mode) { DataTable = dt })
            {
                dlg.SetColumn(mode);
                // The OK handler is called directly and must leave DialogResult at OK, showing the
                // preselected mapping was accepted.
                Call(dlg, "button1_Click", dlg, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, dlg.DialogResult);
            }
            return dt;
        }

        [Fact]
        public void HelperCsvIsNumberedFromTheNextFreeIdAndItsPasswordLogsIn()
        {
            // An existing helper already holds login code 7, so the two imported helpers are
            // expected under codes 8 and 9.
            TestDb.Exec("INSERT INTO helper (id,name1,user,level) VALUES (2,'既存','7',32)");
            // Row two leaves the second kana and the mail empty and quotes a memo containing a
            // comma and doubled quotes, which must come back as 遅番,"夜".
            const string csv = "佐藤,花子,サトウ,ハナコ,hanako@example.jp,早番,pw1\r\n鈴木,一郎,ｽｽﾞｷ,,,\"遅番,\"\"夜\"\"\",pw2\r\n";

            // GetNewId supplies the first free helper id, so the new rows do not collide with
            // helper 2.
            MasterCsv.ImportData(MasterCsv.ModeType.Helper, Columns(csv, MasterCsv.ModeType.Helper, HelperEx.GetNewId()));
            TestDb.BuildCaches();

            var sato = PeldevexCache.GetHelperByCode("8");
            Assert.Equal("佐藤花子", sato.name1 + sato.name2);
            // The kana parts are stored half-width and joined by a space, サトウ and ハナコ becoming ｻﾄｳ
            // ﾊﾅｺ; with the second part empty, Suzuki's kana gets no trailing space.
            Assert.Equal("ｻﾄｳ ﾊﾅｺ", sato.kana);
            Assert.Equal("hanako@example.jp", sato.mail);
            Assert.Equal(32, sato.level);
            var suzuki = PeldevexCache.GetHelperByCode("9");
            Assert.Equal("遅番,\"夜\"", suzuki.memo);
            Assert.Equal("ｽｽﾞｷ", suzuki.kana);
            string error;
            // The imported password pw1 logs in under code 8 and CheckLogin returns Sato's id.
            Assert.Equal(sato.id, Login.CheckLogin("8", "pw1", out error));
        }

        [Fact]
        public void MalformedLineStopsTheImportBeforeAnythingIsAdded()
        {
            // The second line opens a quote that never closes, so parsing throws before any table
            // is returned.
            var ex = Assert.Throws<ApplicationException>(() =>
                MasterCsv.CsvToDataTable("田中,次郎\r\n\"未完,三郎\r\n山本,四郎\r\n", HelperEx.GetNewId()));
            Assert.Equal("\"が不正です", ex.Message);

            // A client whose chosen ID column is not a number: none of the lines is added.
            var riyous = Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM riyou"));
            var dt = MasterCsv.CsvToDataTable("1001,山田,太郎\r\nX2,川口,春子\r\n", RiyouEx.GetNewId());
            // Renaming columns 1 and 2 to the first two client column names maps them as the
            // column dialog would.
            dt.Columns[1].ColumnName = MasterCsv.COL_RIYOU[0];
            dt.Columns[2].ColumnName = MasterCsv.COL_RIYOU[1];
            // The first line's ID is numeric but X2 is not; after the FormatException the riyou
            // count is unchanged, so the first line was not kept either.
            Assert.Throws<FormatException>(() => MasterCsv.ImportData(MasterCsv.ModeType.Riyou, dt));
            Assert.Equal(riyous, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM riyou")));

            // The last line's memo is empty (a trailing comma); the final newline adds no row.
            dt = Columns("山田,太郎,ヤマダ,タロウ,一階\r\n川口,春子,カワグチ,ハルコ,二階\r\n森,三郎,モリ,サブロウ,\r\n", MasterCsv.ModeType.Riyou, RiyouEx.GetNewId());
            // Three lines end in CRLF; nothing follows the final newline, so no fourth row is
            // made.
            Assert.Equal(3, dt.Rows.Count);
            MasterCsv.ImportData(MasterCsv.ModeType.Riyou, dt);
            // Search codes follow line order, the first line getting psbcd 1 and the third psbcd
            // 3; the third's empty last field is stored as an empty memo.
            Assert.Equal("山田", TestDb.Scalar("SELECT name1 FROM riyou WHERE psbcd=1"));
            Assert.Equal("森", TestDb.Scalar("SELECT name1 FROM riyou WHERE psbcd=3 AND memo=''"));
        }

        [Fact]
        public void DedicatedHelpersOfAClientAreReplacedAndLeftOutOfTheChoices()
        {
            TestDb.Exec("INSERT INTO helper (id,name1,kana,level) VALUES (2,'佐藤','ｻﾄｳ',32),(3,'鈴木','ｽｽﾞｷ',80);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);");

            // The ids are saved in the order 3, 2 and compared after sorting, so order does not
            // matter.
            VariousService.SaveTanto(5, new[] { 3, 2 });
            Assert.Equal(new[] { 2, 3 }, UserService.GetTantoHelpers(5).Select(h => h.id).OrderBy(h => h));
            // The string lists helpers to leave out: with "2,3" none of the inserted helpers is
            // offered, and with "2" only helper 3 is.
            Assert.Empty(UserService.GetHelpers("2,3"));
            Assert.True(VariousService.IsTanto(5, 3));

            // Saving again replaces the whole set rather than adding to it, so helper 3 is dropped
            // and becomes a choice again.
            VariousService.SaveTanto(5, new[] { 2 });
            Assert.Equal(new[] { 2 }, UserService.GetTantoHelpers(5).Select(h => h.id));
            Assert.Equal(new[] { 3 }, UserService.GetHelpers("2").Select(h => h.id));
        }

        /// <summary>Selects the rows of a list that begin with one of the names, as clicks do.</summary>
        static void Pick(ListBox list, params string[] names)
        {
            list.ClearSelected();
            // Matching is by prefix of the displayed text; several matches stay selected together
            // only if the list allows multiple selection.
            for (int i = 0; i < list.Items.Count; i++)
                if (names.Any(n => list.GetItemText(list.Items[i]).StartsWith(n))) list.SetSelected(i, true);
        }

        /// <summary>Runs job and hands each modal window it opens to answer once.</summary>
        static void Answering(Action<Form> answer, Action job)
        {
            // seen makes each window answered once, although the timer keeps firing while the
            // window is open.
            var seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread; the modal loop of the window job opens
            // pumps messages, which lets the tick reach that window while job is still blocked.
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) => {
                    // ToArray copies the open forms first, since answering may close one and
                    // change Application.OpenForms; if answering throws, the window is closed so
                    // job returns and the test fails on its asserts instead of hanging.
                    foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToArray())
                        try { answer(f); } catch (Exception) { f.Close(); }
                };
                timer.Start();
                // If job opens no modal window it returns without a message loop, so the timer
                // never ticks.
                job();
            }
        }

        /// <summary>
        /// First throws when the box has no button labelled OK; inside Answering that closes the
        /// box instead.
        /// </summary>
        static void PressOk(Form box) { box.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); }

        [Fact]
        public void NewGroupItsMembersAndCrossHelperAreThereAtTheNextStart()
        {
            // Helpers 2, 3 and 4 serve as member, leader and cross-group helper; clients 5 and 6
            // become the group's clients.
            TestDb.Exec("INSERT INTO helper (id,name1,kana,user,level) VALUES (2,'佐藤','ｻﾄｳ','h2',32),(3,'鈴木','ｽｽﾞｷ','h3',64),(4,'高橋','ﾀｶﾊｼ','h4',80);" +
                "INSERT INTO riyou (id,name1,kana,psbcd) VALUES (5,'山田','ﾔﾏﾀﾞ',1001),(6,'川口','ｶﾜｸﾞﾁ',1002);");
            TestDb.BuildCaches();
            NextStart(typeof(PeldevexRoleManager));
            try
            {
                using (var menu = new GrpMenu())
                {
                    // GrpNew, opened modally by the add handler, gets the name 北 and helper 3 as
                    // leader, then its own OK handler saves the group.
                    menu.Show();
                    // グループ新規追加 → GrpNew: a name and a leader
                    Answering(f => { Field<TextBox>(f, "textBox1").Text = "北"; Field<ComboBox>(f, "comboBox1").SelectedValue = 3; Call(f, "btnOK_Click", f, EventArgs.Empty); },
                        () => Call(menu, "btnAdd_Click", menu, EventArgs.Empty));
                    // its member and clients; the member's level (一般) may be given clients with 担当
                    Pick(Field<ListBox>(menu, "listBoxHlp"), "佐藤");
                    Call(menu, "btnHlpIn_Click", menu, EventArgs.Empty);
                    Pick(Field<ListBox>(menu, "listBoxRiy"), "山田", "川口");
                    Call(menu, "btnRiyIn_Click", menu, EventArgs.Empty);
                    Pick(Field<ListBox>(menu, "listBoxHlpG"), "佐藤");
                    Assert.True(Field<Button>(menu, "btnTantoIn").Enabled);
                    Pick(Field<ListBox>(menu, "listBoxRiyG"), "山田");
                    // Only client 5 is given to helper 2 with 担当; client 6 stays a plain group
                    // client.
                    Call(menu, "btnTantoIn_Click", menu, EventArgs.Empty);
                    // Updating asks for confirmation, answered with OK.
                    Answering(PressOk, () => Call(menu, "btnUpdate_Click", menu, EventArgs.Empty));
                    // グループ横断ヘルパー → GrpCross: helper 4, in no group, is set across it
                    Answering(f => {
                        Field<ComboBox>(f, "comboBox1").SelectedValue = 4;
                        Pick(Field<ListBox>(f, "listBoxCross"), "北");
                        Call(f, "btnCrossIn_Click", f, EventArgs.Empty);
                        Call(f, "btnSave_Click", f, EventArgs.Empty);
                    }, () => Call(menu, "btnCross_Click", menu, EventArgs.Empty));
                }

                NextStart(typeof(PeldevexRoleManager));
                var back = PeldevexRoleManager.groups.Single();
                Assert.Equal("北", back.name);
                Assert.Equal(3, back.leader);
                Assert.Equal(new[] { 2 }, back.hlps.Select(h => h.hlp));
                Assert.Equal(new[] { 5, 6 }, back.riys.Select(r => r.riy).OrderBy(r => r));
                // The cross helper 4 maps to the group although it is neither member nor leader.
                Assert.Equal(new[] { back.id }, PeldevexRoleManager.GetGroupId(4));
                // With true only member 2 and leader 3 count; with false the cross helper 4 is
                // included too.
                Assert.Equal(new[] { 2, 3 }, PeldevexRoleManager.GetGroupHelpers(true).OrderBy(h => h));
                Assert.Equal(new[] { 2, 3, 4 }, PeldevexRoleManager.GetGroupHelpers(false).OrderBy(h => h));
                // helper 2 logs in: of the group's clients only the one given with 担当
                LoginHelper.Set(PeldevexCache.GetHelperByID(2));
                Assert.Equal(new[] { back.id }, LoginHelper.grp);
                // Of clients 5 and 6 only 5, given with 担当, is owned by helper 2.
                Assert.Equal(new[] { 5 }, PeldevexRoleManager.GetOwnerRiyous());
                // Distinct and OrderBy make the comparison independent of repeats and order.
                Assert.Equal(new[] { 2, 3 }, PeldevexRoleManager.GetOwnerHelpers().Distinct().OrderBy(h => h));
                LoginHelper.Set(PeldevexCache.GetHelperByID(1));
                Assert.Null(LoginHelper.grp);

                // グループ削除 takes its cross-group rows with it; GrpCross then opens on helper 4
                using (var menu = new GrpMenu())
                {
                    menu.Show();
                    // Deleting the selected group asks for confirmation; OK is pressed.
                    Answering(PressOk, () => Call(menu, "btnDel_Click", menu, EventArgs.Empty));
                }
                Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM leadergroup")));
                using (var gc = new GrpCross())
                {
                    gc.Show();
                    Field<ComboBox>(gc, "comboBox1").SelectedValue = 4;
                    Assert.Equal(4, Field<ComboBox>(gc, "comboBox1").SelectedValue);
                    // Helper 4's cross-group list is empty, so its cross rows went with the
                    // deleted group.
                    Assert.Empty(Field<ListBox>(gc, "listBoxCrossG").Items);
                }
            }
            finally
            {
                // Runs even when an assert fails; linking tables are emptied before groups, whose
                // name is quoted in backticks.
                TestDb.Exec("DELETE FROM leadergroup; DELETE FROM tantogroup; DELETE FROM helpergroup; DELETE FROM riyougroup; DELETE FROM `groups`");
                // The static group list is reloaded from the emptied tables so later tests see no
                // groups.
                NextStart(typeof(PeldevexRoleManager));
            }
        }

        /// <summary>Fetches url with MasViewHol's 取得 and waits for the fetch to end.</summary>
        static void Fetch(MasViewHol hol, string url)
        {
            Field<TextBox>(hol, "txtiCalUrl").Text = url;
            Call(hol, "btniCalUrl_Click", hol, EventArgs.Empty);
            // The wait ends when the fetch re-enables the button or after 30 seconds; DoEvents
            // pumps messages so the fetch's continuations, posted to the UI context, can run on
            // this thread.
            var end = DateTime.Now.AddSeconds(30);
            while (!Field<Button>(hol, "btniCalUrl").Enabled && DateTime.Now < end) Application.DoEvents();
        }

        [Fact]
        public void HolidaysFromAnIcsUrlAreSavedOverTheStoredOnes()
        {
            // 20270101 is also in the file, 20270505 is not.
            TestDb.Exec("INSERT INTO holiday (ymd,text) VALUES (20270101,'正月'),(20270505,'こどもの日')");
            // Two all-day events and one timed event; only the all-day dates are expected
            // afterwards, so 会議 is not saved.
            const string ics = "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" +
                "BEGIN:VEVENT\r\nDTSTART;VALUE=DATE:20270101\r\nSUMMARY:元日\r\nEND:VEVENT\r\n" +
                "BEGIN:VEVENT\r\nDTSTART;VALUE=DATE:20270111\r\nSUMMARY:成人の日\r\nEND:VEVENT\r\n" +
                "BEGIN:VEVENT\r\nDTSTART:20270115T090000Z\r\nSUMMARY:会議\r\nEND:VEVENT\r\nEND:VCALENDAR\r\n";
            LoginHelper.Set(PeldevexCache.GetHelperByID(1));
            var ctx = SynchronizationContext.Current;
            // Without a WindowsFormsSynchronizationContext the fetch's continuations would not
            // return to the thread that owns the controls; the previous context is restored in
            // finally.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (var http = new IcsServer(ics))
                using (var menu = new MasterMenu())
                {
                    // マスター編集's 休日: a missing file only shows its error; the fetched days go over the stored ones on 保存
                    menu.Show();
                    var hol = Field<MasViewHol>(menu, "masViewHol1");
                    var save = Field<Button>(hol, "btnHolidaySave");
                    var boxes = 0;
                    // IcsServer answers none.ics with 404, which must raise exactly one message
                    // box and leave 保存 disabled.
                    Answering(f => { boxes++; PressOk(f); }, () => Fetch(hol, http.Url + "none.ics"));
                    Assert.Equal(1, boxes);
                    Assert.False(save.Enabled);
                    Fetch(hol, http.Url + "hol.ics");
                    Assert.True(save.Enabled);
                    Call(hol, "btnHolidaySave_Click", save, EventArgs.Empty);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(ctx);
            }
            // 元日 replaces 正月 on 20270101, 成人の日 is added and the stored 20270505 stays, listed by
            // date.
            Assert.Equal(new[] { "20270101 元日", "20270111 成人の日", "20270505 こどもの日" },
                CalendarService.InitializeCalendarData().Select(b => b.ymd + " " + b.summary));
        }

        [Fact]
        public void PagesChangedInTheSettingsMenuAreSavedOnOkAndUnopenedPagesKeepTheirValues()
        {
            var cwd = Environment.CurrentDirectory;
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // config.xml is written to the program's folder, version.txt read from the working directory
            var bin = Path.GetDirectoryName(new Uri(typeof(PeldevexUtil).Assembly.CodeBase).LocalPath);
            // CodeBase gives the folder the assembly loaded from; config.xml there is overwritten
            // by the test, so its bytes are kept to be written back.
            var shipped = File.ReadAllBytes(Path.Combine(bin, PeldevexUtil.CFG_FILE));
            try
            {
                // The information page reads version.txt from the working directory, so it is
                // copied into the temporary one.
                File.Copy(Path.Combine(bin, "version.txt"), Path.Combine(dir, "version.txt"));
                Directory.SetCurrentDirectory(dir);
                // Set and saved before the menu opens; no page touching it is opened, so it must
                // still be 5 after OK.
                PeldevexUtil.peldevex_config2.InterScdMin = 5;
                PeldevexUtil.SavePeldevexConfig();
                NextStart(typeof(SkdBuilder));

                using (var menu = new CfgMenu())
                {
                    menu.Show();
                    var panel = Field<Panel>(menu, "userControlPanel");
                    menu.SetControlPanel("セキュリティ");
                    var sec = panel.Controls.Cast<Control>().Single();
                    // The security page starts at 30 minutes of auto-lock before it is changed to
                    // 45.
                    Assert.Equal("30", Field<TextBox>(sec, "textBoxAutoLock").Text);
                    Field<CheckBox>(sec, "checkBoxHideLogin").Checked = true;
                    Field<TextBox>(sec, "textBoxAutoLock").Text = "45";
                    menu.SetControlPanel("印刷形式");
                    var prt = panel.Controls.Cast<Control>().Single();
                    Field<NumericUpDown>(prt, "numericTimeInterval").Value = 30;
                    // Only the interval and the logo suffix change, so ColumnSpan is later
                    // expected at a new PrintSettings' value.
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
                using (var fs = File.OpenRead(Path.Combine(bin, PeldevexUtil.CFG_FILE)))
                    cfg = (PeldevexConfig)new XmlSerializer(typeof(PeldevexConfig)).Deserialize(fs);
                Assert.True(cfg.HideLogin);
                // DbParam1 still names the test database, so saving left the connection settings
                // as they were.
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
                // Restores the working directory, removes the temporary folder, writes back the
                // kept config.xml, resets the database and reloads print settings.
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
                File.WriteAllBytes(Path.Combine(bin, PeldevexUtil.CFG_FILE), shipped);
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
                // Port 0 lets the system choose a free loopback port; the probe stops at once and
                // that port goes into the HttpListener prefix.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)probe.LocalEndpoint).Port);
                probe.Stop();
                listener.Prefixes.Add(Url);
                listener.Start();
                // The body is encoded once as UTF-8; the serving thread is a background thread, so
                // it does not keep the process alive.
                var body = Encoding.UTF8.GetBytes(ics);
                new Thread(() =>
                {
                    try
                    {
                        // Requests are served one at a time until Dispose closes the listener;
                        // GetContext then throws, the catch ends the loop and the thread exits.
                        while (true)
                        {
                            var c = listener.GetContext();
                            // Only /hol.ics gets the text; any other path, such as none.ics, gets
                            // 404 with no body.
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
