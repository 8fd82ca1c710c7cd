/*
 * Tests the main program's schedule mail against local mail servers. It covers three things:
 * MailDlg's full send through MailProg, how the stored mail settings enable the send button, and
 * how MailUtil.MakeScdMail chooses recipients and text. The constructor resets the database and
 * seeds three helpers, two clients and three visits for tomorrow, then rebuilds the caches. Two
 * helpers get addresses unique to this run and one gets none. Mail settings are stored through
 * DbSerializer before a dialog is opened, and delivered messages are collected by address through
 * LocalMail.WaitFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Peldevex;
using SynoTec;
using Xunit;

namespace Tests
{
    /// <summary>The main program's schedule mail (MailDlg, MailProg, MailUtil.MakeScdMail) against the local mail servers.</summary>
    [Collection("db")]
    public class ScheduleMailTests
    {
        /// <summary>
        /// A random tag per instance keeps this run's recipient addresses distinct, so WaitFor does
        /// not pick up messages from earlier runs.
        /// </summary>
        readonly string tag = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // MailDlg lists today and the next 13 days; index 1 is tomorrow.
        readonly DateTime date = DateTime.Today.AddDays(1);
        readonly int ymd;

        public ScheduleMailTests()
        {
            TestDb.Reset();
            // Tomorrow as a yyyyMMdd integer, the form used in scd.ymd.
            ymd = int.Parse(date.ToString("yyyyMMdd"));
            // Helper 2 has only visit 10. Helper 3 has visits 10 and 11, the latter at client 6.
            // Helper 4 has only visit 12 and no address. Helper levels are 32 and 64.
            TestDb.Exec(string.Format(
                "INSERT INTO helper (id,name1,name2,mail,level) VALUES (2,'佐藤','花子','{0}',32),(3,'鈴木','一郎','{1}',64),(4,'田中','次郎','',32);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001),(6,'高橋',1002);INSERT INTO service (code,txtS) VALUES ('11','身体');" +
                "INSERT INTO scd (id,ymd,riy,srv,sthm,edhm) VALUES (10,{2},5,'11',900,1000),(11,{2},6,'11',1300,1430),(12,{2},5,'11',1500,1600);" +
                "INSERT INTO scdsub (scd,hlp) VALUES (10,2),(10,3),(11,3),(12,4);", Addr("sato"), Addr("suzuki"), ymd));
            TestDb.BuildCaches();
        }

        string Addr(string who)
        {
            // Combines the tag and the given name into a localhost recipient.
            return "helper+" + tag + who + "@localhost";
        }

        static MailSettings Settings()
        {
            // A complete, valid set of settings; one test blanks Pass to make it invalid.
            return new MailSettings { Addr = "kaisuke@localhost", User = "kaisuke", Pass = "kaisuke", SendSvr = "localhost", SendSvrPort = 587 };
        }

        [Fact]
        public void MailDlgSendsEachCheckedHelperHisOwnVisitsWithTheFixedTextAndFreeFooter()
        {
            // Saved first, because the dialog reads the stored settings.
            new DbSerializer(typeof(MailSettings)).Serialize(Settings());
            // An update mark for helper 4 on that day; the send is expected to clear the table.
            TestDb.Exec(string.Format("INSERT INTO scdupdate (hlp,ymd) VALUES (4,{0})", ymd));
            var orig = MailTeikei.FileName;
            // Redirects the fixed-text file into a temp folder named by the tag. The finally block
            // deletes that folder and restores the path.
            MailTeikei.FileName = Path.Combine(Path.GetTempPath(), tag, "mailteikei.xml");
            MailTeikei.SaveIds(new[] { new MailTeikei { name = "連休", text = "連休中もよろしく" } });
            var ctx = SynchronizationContext.Current;
            // The previous context is saved in ctx and put back in finally.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            string[] states = null;
            try
            {
                using (var dlg = new MailDlg())
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    dlg.Show();
                    ((ComboBox)Reflect.Get(dlg, "MailSendDate")).SelectedIndex = 1;
                    ((ComboBox)Reflect.Get(dlg, "TextSelect")).SelectedIndex = 1;
                    ((ComboBox)Reflect.Get(dlg, "TextInsertPos")).SelectedIndex = 1;
                    // All three helpers with visits tomorrow start out checked.
                    Assert.Equal(3, ((ListView)Reflect.Get(dlg, "listView1")).CheckedItems.Count);
                    // MailProg is modal: once its worker is done, note the rows and close it.
                    timer.Tick += (s, e) => {
                        var prog = Application.OpenForms.OfType<MailProg>().FirstOrDefault();
                        if (prog == null || ((Button)Reflect.Get(prog, "btnCancel")).Text != "閉じる") return;
                        states = ((ListView)Reflect.Get(prog, "listView1")).Items.Cast<ListViewItem>().Select(n => n.SubItems[2].Text).ToArray();
                        prog.Close();
                    };
                    timer.Start();
                    // Blocks here until the timer closes MailProg; if it never does, states stays
                    // null.
                    Reflect.Call(dlg, "btnMailSend_Click", null, EventArgs.Empty);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(ctx);
                Directory.Delete(Path.GetDirectoryName(MailTeikei.FileName), true);
                MailTeikei.FileName = orig;
            }

            // Sorted ordinally so that the comparison does not depend on the row order.
            Assert.Equal(new[] { "アドレスなし", "送信済", "送信済" }, states.OrderBy(n => n, StringComparer.Ordinal));
            Assert.Equal(0, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM scdupdate")));
            // Single makes sure each helper got exactly one message.
            var sato = LocalMail.WaitFor(Addr("sato"), 1).Single();
            var suzuki = LocalMail.WaitFor(Addr("suzuki"), 1).Single();
            Assert.Equal(date.ToString("yyyy年M月d日のスケジュール"), sato.Subject);
            Assert.Contains("9:00～10:00", sato.TextBody);
            // Helper 2's mail lists only that helper's own visit; client 6's visit is helper 3's.
            Assert.DoesNotContain("高橋", sato.TextBody);
            Assert.Contains("13:00～14:30\n高橋", suzuki.TextBody.Replace("\r\n", "\n"));
            // Line endings are normalised first; the chosen fixed text comes just before the
            // footer lines.
            Assert.EndsWith("連休中もよろしく\n\nかいすけフリー版\nhttp://www.schedule-app.example/", suzuki.TextBody.Replace("\r\n", "\n"));
        }

        [Fact]
        public void MailDlgRefusesToSendWithMissingOrInvalidSettings()
        {
            Func<bool> canSend = () => {
                // A new dialog on each call, so it reads the settings as stored at that moment.
                using (var dlg = new MailDlg())
                {
                    dlg.Show();
                    return ((Button)Reflect.Get(dlg, "btnMailSend")).Enabled;
                }
            };
            // Nothing is stored after the reset, so the button stays disabled.
            Assert.False(canSend());

            var cfg = Settings();
            cfg.Pass = "";
            new DbSerializer(typeof(MailSettings)).Serialize(cfg);
            // A blank password is enough to disable sending.
            Assert.False(canSend());

            new DbSerializer(typeof(MailSettings)).Serialize(Settings());
            Assert.True(canSend());
        }

        [Fact]
        public void MakeScdMailKeepsTargetLevelAndOnlyUpdatedHelpers()
        {
            var cfg = Settings();
            var hlps = MailUtil.GetHelpers();
            // With mailflag 0, client 6's visits are left out of the mail text.
            TestDb.Exec("UPDATE riyou SET mailflag=0 WHERE id=6");
            TestDb.BuildCaches();

            var all = MailUtil.MakeScdMail(cfg, date, hlps, false);
            // All three helpers with visits, in id order, including helper 4 who has no address.
            Assert.Equal(new[] { 2, 3, 4 }, all.Select(n => n.h.id));
            // all[1] is helper 3's mail.
            Assert.DoesNotContain("高橋", all[1].txt);

            // 2: "リーダー" (MailSetting Form2), the leader at 64 only
            cfg.TargetLevel = 2;
            // TargetLevel 2 keeps only helper 3, the one at level 64.
            Assert.Equal(new[] { 3 }, MailUtil.MakeScdMail(cfg, date, hlps, false).Select(n => n.h.id));

            cfg.TargetLevel = 0;
            // Helper 4 loses its visits but gets an update mark for the day; helper 3's mark is
            // for the following day.
            TestDb.Exec(string.Format("DELETE FROM scdsub WHERE hlp=4;INSERT INTO scdupdate (hlp,ymd) VALUES (4,{0}),(3,{1})", ymd, ymd + 1));
            // With the update flag set, only helpers marked for this day are mailed. Helper 4 has
            // no visits, so the text includes ScdNoneBody formatted with the date.
            var upd = MailUtil.MakeScdMail(cfg, date, hlps, true).Single();
            Assert.Equal(4, upd.h.id);
            Assert.Contains(date.ToString(cfg.ScdNoneBody), upd.txt);
        }
    }
}
