/*
 * Tests the mail programs against the test database and the local IMAP and SMTP servers: the
 * settings forms and SMTP check, the MailCfg2Db import tool, and the kmaild service's start, daily
 * job, prior notice and receive loop. Each test class's constructor resets the database, so every
 * test starts from known rows. LocalMail copies programs into temporary folders with a config.xml,
 * runs them as processes, and reads or fills the kaisuke and helper mailboxes over IMAP. Delivered
 * mail is put in kaisuke's inbox before the service runs, and its answers are then awaited in
 * helper's inbox.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using MailKit;
using MailKit.Net.Imap;
using MailKit.Search;
using MailKit.Security;
using MimeKit;
using SynoTec;
using Xunit;

namespace Tests
{
    /// <summary>MailSetting and MailCfg2Db against the test database and the local mail servers (mailservers.sh).</summary>
    [Collection("db")]
    public class MailSettingTests
    {
        public MailSettingTests()
        {
            // xUnit builds a new instance for each test, so this reset runs before every test in
            // the class.
            TestDb.Reset();
        }

        [Fact]
        public void Form1OpenAndSaveStoresSettingsThatReadBackAndTheFreeFooterOnce()
        {
            // Form1_Load reads the config.xml beside SynoTec.dll: the form runs in a domain on a
            // program folder whose config.xml names the test database, opened and saved twice.
            var dir = LocalMail.ProgramFolder("MailSetting.exe");
            // The three callbacks run in order in one domain; the empty-number save comes last, so
            // the asserts below reading 1730 rather than 900 show that it stored nothing.
            var domain = AppDomain.CreateDomain("MailSetting", null, new AppDomainSetup { ApplicationBase = dir });
            domain.DoCallBack(OpenEditAndSave);
            domain.DoCallBack(OpenEditAndSave);
            domain.DoCallBack(SaveWithAnEmptyNumber);
            AppDomain.Unload(domain);
            Directory.Delete(dir, true);

            // Reads back what the two saves stored in the test database.
            var back = (MailSettings)new DbSerializer(typeof(MailSettings)).Deserialize();
            Assert.Equal(1730, back.TimeHourMinute);
            Assert.Equal(30, back.PrevMinute);
            Assert.Equal("kaisuke", back.User);
            Assert.Equal("localhost", back.RecvSvr);
            Assert.Equal(993, back.RecvSvrPort);
            Assert.Equal(587, back.SendSvrPort);
            Assert.True(back.IsValid());
            // Saving twice must still leave the free-edition footer in the text only once.
            Assert.Equal("\n\nメールツールフリー版\nhttp://www.freeware.example/", back.SvcSetBottom);
        }

        static void OpenEditAndSave()
        {
            // Show raises Load, which reads the folder's config.xml before any field is filled.
            using (var f = new MailSetting.Form1())
            {
                f.Show();
                var values = new Dictionary<string, string> {
                    { "textBoxPeriod", "1730" }, { "textBoxLast", "30" }, { "textBoxPolling", "120" },
                    { "textBoxFrom", "kaisuke@localhost" }, { "textBoxErrTo", "helper+admin@localhost" },
                    { "textBoxId", "kaisuke" }, { "textBoxPass", "kaisuke" },
                    { "textBoxImap", "localhost" }, { "textBoxImapPort", "993" },
                    { "textBoxSmtp", "localhost" }, { "textBoxSmtpPort", "587" } };
                // Each control is fetched by its field name through Reflect and filled with its
                // test value.
                foreach (var v in values)
                    ((System.Windows.Forms.Control)Reflect.Get(f, v.Key)).Text = v.Value;
                // The click handler is called directly, with a null sender, instead of clicking a
                // button.
                Reflect.Call(f, "buttonSave_Click", null, EventArgs.Empty);
            }
        }

        /// <summary>An empty number is shown as an error (the message box is closed) and nothing is saved.</summary>
        static void SaveWithAnEmptyNumber()
        {
            // The empty number makes the save show a message box, which blocks the handler call
            // below.
            using (var f = new MailSetting.Form1())
            using (var timer = new System.Windows.Forms.Timer { Interval = 200 })
            {
                f.Show();
                ((System.Windows.Forms.Control)Reflect.Get(f, "textBoxPeriod")).Text = "900";
                ((System.Windows.Forms.Control)Reflect.Get(f, "textBoxLast")).Text = "";
                // Runs every 200 ms inside the message box's modal loop, closing every form except
                // f, so the handler can return.
                timer.Tick += (s, e) => {
                    // ToArray copies the list first, because closing a form removes it from
                    // OpenForms during the loop.
                    foreach (var m in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(n => n != f).ToArray())
                        m.Close();
                };
                timer.Start();
                Reflect.Call(f, "buttonSave_Click", null, EventArgs.Empty);
            }
        }

        [Fact]
        public void Form2ShowsTheStoredTargetLevelsRecipients()
        {
            // With TargetLevel 1 the label must name the two recipient levels shown in the assert.
            using (var f = new MailSetting.Form2(new MailSettings { TargetLevel = 1 }))
            {
                f.Show();
                Assert.Equal("リーダー、一般", Reflect.Field<System.Windows.Forms.Label>(f, "label2").Text);
            }
        }

        [Fact]
        public void TestMailPassesStartTlsOnTheLocalServerAndThrowsOnAClosedPort()
        {
            var cfg = new MailSettings { SendSvr = "localhost", SendSvrPort = 587 };
            // The local server on 587 accepts the STARTTLS test.
            Assert.True(MailUtil.TestMail(cfg));

            // Binding to port 0 makes the system choose a free port; stopping the listener leaves
            // nothing there, so the connection is refused.
            var l = new TcpListener(System.Net.IPAddress.Loopback, 0);
            l.Start();
            cfg.SendSvrPort = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Assert.ThrowsAny<SocketException>(() => MailUtil.TestMail(cfg));
        }

        [Fact]
        public void MailCfg2DbImportsMailconfigRefusesDoctypeAndWritesNothingWithoutAFile()
        {
            var dir = LocalMail.ProgramFolder("MailCfg2Db.exe");
            var xml = Path.Combine(dir, "mailconfig.xml");
            var dbs = new DbSerializer(typeof(MailSettings));

            // Without mailconfig.xml the tool exits 0 and stores nothing, so Deserialize returns
            // null.
            Assert.Equal(0, LocalMail.Run(dir, "mono", "MailCfg2Db.exe", 60000));
            Assert.Null(dbs.Deserialize());

            // A file with a DOCTYPE and an internal entity must make the tool fail and still store
            // nothing.
            File.WriteAllText(xml, "<?xml version=\"1.0\"?><!DOCTYPE MailSettings [<!ENTITY h \"x.example\">]>" +
                "<MailSettings><SendSvr>&h;</SendSvr></MailSettings>");
            Assert.NotEqual(0, LocalMail.Run(dir, "mono", "MailCfg2Db.exe", 60000));
            Assert.Null(dbs.Deserialize());

            // The overwrite flag replaces the rejected file with the real one.
            File.Copy(Path.Combine(LocalMail.BinDir, "mailconfig.xml"), xml, true);
            Assert.Equal(0, LocalMail.Run(dir, "mono", "MailCfg2Db.exe", 60000));
            Directory.Delete(dir, true);
            var back = (MailSettings)dbs.Deserialize();
            Assert.Equal("kaisuke", back.User);
            Assert.Equal(587, back.SendSvrPort);
            Assert.Equal(993, back.RecvSvrPort);
            // ScdBody must come back as a new MailSettings' default.
            Assert.Equal(new MailSettings().ScdBody, back.ScdBody);
        }
    }

    /// <summary>kmaild: its start, and its mail jobs called behind the free-mode check.</summary>
    [Collection("db")]
    public class KmaildTests
    {
        /// <summary>
        /// An 8-hex-digit tag per test, for example k1a2b3c4, goes into every helper address, so
        /// WaitFor and Processed ignore mail left by other tests in the shared mailboxes.
        /// </summary>
        readonly string tag = "k" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly DateTime date = DateTime.Today.AddDays(1);
        readonly int ymd;
        readonly MailSettings cfg;
        readonly kmaild.MailService svc;

        public KmaildTests()
        {
            TestDb.Reset();
            // Tomorrow as yyyyMMdd, for example 20260311, the form the scd rows use.
            ymd = int.Parse(date.ToString("yyyyMMdd"));
            // Helper 2 has the tagged h2 address and helper 3 none; both are on visit 10, 9:00 to
            // 10:00, tomorrow.
            TestDb.Exec(string.Format(
                "INSERT INTO helper (id,name1,name2,mail,level) VALUES (2,'佐藤','花子','{0}',64),(3,'鈴木','一郎','',64);" +
                "INSERT INTO riyou (id,name1,psbcd) VALUES (5,'山田',1001);INSERT INTO service (code,txtS) VALUES ('11','身体');" +
                "INSERT INTO scd (id,ymd,riy,srv,sthm,edhm) VALUES (10,{1},5,'11',900,1000);" +
                "INSERT INTO scdsub (scd,hlp) VALUES (10,2),(10,3);", Addr("h2"), ymd));
            TestDb.BuildCaches();
            cfg = new MailSettings {
                Addr = "kaisuke@localhost", User = "kaisuke", Pass = "kaisuke", ErrorNotify = Addr("admin"),
                SendSvr = "localhost", SendSvrPort = 587, RecvSvr = "localhost", RecvSvrPort = 993,
                NotifyAdmin = true, InOutCheck = true, PrevMinute = 60, PollingSecond = 1 };
            // Whatever the service's constructor does to the current directory is undone, so later
            // relative paths resolve as before.
            var cwd = Directory.GetCurrentDirectory();
            svc = new kmaild.MailService();
            Directory.SetCurrentDirectory(cwd);
            // The test settings replace the service's own; PollingSecond 1 keeps the receive loop
            // short.
            Reflect.Set(svc, "_mailSettings", cfg);
        }

        string Addr(string who)
        {
            // For who "h2" this gives helper+k1a2b3c4h2@localhost, which the helper mailbox
            // receives.
            return "helper+" + tag + who + "@localhost";
        }

        [Fact]
        public void StartsUnderTheServiceHostAndStopsItselfInFreeMode()
        {
            // Stored in the database so the service process finds the settings when it starts.
            new DbSerializer(typeof(MailSettings)).Serialize(cfg);
            var dir = LocalMail.ProgramFolder("kmaild.exe");
            var log = Path.Combine(dir, "PeldevexMailService.log");
            using (var p = LocalMail.Start(dir, "mono-service", "--debug -l:kmaild.lock kmaild.exe"))
            {
                // Polls for up to 300 × 100 ms, 30 seconds, until the log shows OnStop.
                for (int i = 0; i < 300 && !(File.Exists(log) && File.ReadAllText(log).Contains("OnStop")); i++)
                    Thread.Sleep(100);
                // Killed in any case so the test never leaves the process running.
                p.Kill();
            }
            var lines = File.ReadAllLines(log);
            Directory.Delete(dir, true);
            // The log must hold exactly these three entries in this order.
            Assert.EndsWith("kmaild: OnStart()", lines[0]);
            Assert.EndsWith("init: usage limits", lines[1]);
            Assert.EndsWith("kmaild: OnStop()", lines[2]);
        }

        [Fact]
        public void DailyJobMailsTomorrowsVisitsClearsUpdatesAndSummarisesToTheAdmin()
        {
            // Two update rows for tomorrow and one for the day after; only that last row should
            // survive the job.
            TestDb.Exec(string.Format("INSERT INTO scdupdate (hlp,ymd) VALUES (2,{0}),(3,{0}),(2,{1})", ymd, ymd + 1));
            Reflect.Call(svc, "DoProcess1", date);

            // Single fails if helper 2 got no mail or more than one.
            var m = LocalMail.WaitFor(Addr("h2"), 1).Single();
            Assert.Contains("9:00～10:00", m.TextBody);
            Assert.Contains("山田", m.TextBody);
            Assert.Contains("[同行ヘルパー]\n鈴木ヘルパー", m.TextBody.Replace("\r\n", "\n"));
            Assert.Equal(1, Convert.ToInt32(TestDb.Scalar("SELECT COUNT(*) FROM scdupdate")));
            var sum = LocalMail.WaitFor(Addr("admin"), 1).Single().TextBody;
            // Two helpers are on the visit, but only helper 2 has an address; helper 3 is marked
            // x.
            Assert.Contains("2人中1人に送信しました", sum);
            Assert.Contains("佐藤花子 - o", sum);
            Assert.Contains("鈴木一郎 - x", sum);
        }

        [Fact]
        public void PriorNoticeGoesOutPrevMinuteBeforeAVisitAskingForTheStartReply()
        {
            // At 8:00, PrevMinute 60 before the 9:00 visit, the notice is due.
            Reflect.Call(svc, "DoProcess2", date.AddHours(8));

            var m = LocalMail.WaitFor(Addr("h2"), 1).Single();
            Assert.Contains("サービス開始60分前です", m.TextBody);
            Assert.Contains("サービス開始時に", m.TextBody);
            // The subject carries schedule 10 and helper 2, which the start reply quotes back.
            Assert.Equal("かいすけ;I;10;2", m.Subject);
        }

        [Fact]
        public void StartAndEndRepliesAreStoredAnsweredAndMoved()
        {
            // The reply times are given in UTC+9, so the service reads 9:02 and 10:05.
            var jst = TimeSpan.FromHours(9);
            // a reply whose schedule number is not a number, or from another address than the helper's, is
            // moved aside, and the replies after it are still read
            LocalMail.Deliver(Reply("Re: かいすけ;I;1O;2", DateTimeOffset.Now),
                Reply("Re: かいすけ;I;10;2", new DateTimeOffset(date.Year, date.Month, date.Day, 8, 50, 0, jst), "other"),
                Reply("Re: かいすけ;I;10;2", new DateTimeOffset(date.Year, date.Month, date.Day, 9, 2, 0, jst)),
                Reply("Re: かいすけ;O;10;2", new DateTimeOffset(date.Year, date.Month, date.Day, 10, 5, 0, jst)));
            // Kept in the processed folder
            RunReceiveLoop();

            // Times are stored as hour × 100 + minute: 9:02 gives 902; the 8:50 reply from another
            // address is not used.
            Assert.Equal(902, Convert.ToInt32(TestDb.Scalar("SELECT inhm FROM scdsub WHERE scd=10 AND hlp=2")));
            Assert.Equal(1005, Convert.ToInt32(TestDb.Scalar("SELECT outhm FROM scdsub WHERE scd=10 AND hlp=2")));
            var answers = LocalMail.WaitFor(Addr("h2"), 2);
            // The answer to the start reply carries the O subject for the end reply.
            Assert.Contains(answers, n => n.Subject == "かいすけ;O;10;2" && n.TextBody.StartsWith("9:02 サービス開始"));
            Assert.Contains(answers, n => n.Subject == "かいすけ" && n.TextBody.StartsWith("10:05 サービス終了"));
            // All four replies, including the two set aside, end in the processed folder.
            Assert.Equal(4, LocalMail.Processed(tag));
        }

        [Fact]
        public void OtherMailIsForwardedNotStoredAndABounceIsFlagged()
        {
            var bounce = new MimeMessage();
            bounce.From.Add(MailboxAddress.Parse("MAILER-DAEMON@localhost"));
            bounce.To.Add(MailboxAddress.Parse("kaisuke@localhost"));
            bounce.Subject = "Undelivered Mail Returned to Sender";
            bounce.Body = new TextPart("plain") { Text = "This is the mail system.\n\nFrom: kaisuke@localhost\nTo: " + Addr("gone") + "\nSubject: x\n" };
            // A subject without the helper number is not a reply the service stores; it goes into
            // the forwarded list.
            LocalMail.Deliver(Reply("Re: かいすけ;I;10", DateTimeOffset.Now), bounce);
            RunReceiveLoop();

            // The reply without a helper number leaves inhm at -1.
            Assert.Equal(-1, Convert.ToInt32(TestDb.Scalar("SELECT inhm FROM scdsub WHERE scd=10 AND hlp=2")));
            var fwd = LocalMail.WaitFor(Addr("admin"), 1).Single();
            Assert.Equal("かいすけ受信メール転送", fwd.Subject);
            Assert.Contains("受信メール一覧(2件)", fwd.TextBody);
            Assert.Contains("・Re: かいすけ;I;10\n", fwd.TextBody.Replace("\r\n", "\n"));
            // The bounce's failed recipient is quoted with the must-check mark.
            Assert.Contains("【このメールは必ず確認してください】To: " + Addr("gone"), fwd.TextBody);
            // Only the reply counts: the bounce comes from MAILER-DAEMON, whose address lacks the
            // tag.
            Assert.Equal(1, LocalMail.Processed(tag));
        }

        MimeMessage Reply(string subject, DateTimeOffset at, string from = "h2")
        {
            var m = new MimeMessage();
            m.From.Add(MailboxAddress.Parse(Addr(from)));
            m.To.Add(MailboxAddress.Parse("kaisuke@localhost"));
            m.Subject = subject;
            // The service takes the reply's time from this Date header.
            m.Date = at;
            m.Body = new TextPart("plain") { Text = "" };
            return m;
        }

        /// <summary>Runs the service's receive loop until its inbox is empty, then lets it end.</summary>
        void RunReceiveLoop()
        {
            // The worker method runs on a pool thread with null sender and arguments, since the
            // service is not started.
            var task = Task.Run(() => Reflect.Call(svc, "bgWorker_DoWork", null, null));
            // Waits for up to 30 seconds until the service has emptied its inbox or the worker has
            // ended.
            for (int i = 0; i < 300 && LocalMail.InboxCount() > 0 && !task.IsCompleted; i++)
                Thread.Sleep(100);
            ((System.ComponentModel.BackgroundWorker)Reflect.Get(svc, "bgWorker")).CancelAsync();
            task.Wait(30000);
            // Every delivered mail must have left the inbox, moved or set aside.
            Assert.Equal(0, LocalMail.InboxCount());
        }
    }

    /// <summary>Program folders and the local mailboxes (users kaisuke and helper) for the mail tests.</summary>
    static class LocalMail
    {
        /// <summary>
        /// The folder of the built assemblies, which holds every program and library the tests
        /// copy.
        /// </summary>
        public static readonly string BinDir = Path.GetDirectoryName(new Uri(typeof(MailSettings).Assembly.CodeBase).LocalPath);
        const string ProcessedFolder = "かいすけ処理済";

        /// <summary>A folder holding the program, the libraries beside it and a config.xml for the test database.</summary>
        public static string ProgramFolder(string exe)
        {
            // A new folder per call, so parallel or repeated runs never share files.
            var dir = Path.Combine(Path.GetTempPath(), "peldevex-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // File.Copy throws if the program or its .config is missing from BinDir.
            foreach (var f in Directory.GetFiles(BinDir, "*.dll").Concat(new[] { Path.Combine(BinDir, exe), Path.Combine(BinDir, exe + ".config") }))
                File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
            var ser = new XmlSerializer(typeof(PeldevexConfig));
            // Writes the test process's own config, so the copied program uses the test database.
            using (var fs = File.Create(Path.Combine(dir, PeldevexUtil.CFG_FILE)))
                ser.Serialize(fs, PeldevexUtil.peldevex_config);
            return dir;
        }

        public static Process Start(string dir, string file, string args)
        {
            return Process.Start(new ProcessStartInfo(file, args) {
                WorkingDirectory = dir, UseShellExecute = false, RedirectStandardInput = true,
                RedirectStandardOutput = true, RedirectStandardError = true });
        }

        public static int Run(string dir, string file, string args, int timeout)
        {
            using (var p = Start(dir, file, args))
            {
                // Closing stdin gives a program that reads input an end instead of a wait.
                p.StandardInput.Close();
                // Stderr is drained asynchronously while stdout is read, so neither pipe can fill
                // and block the child.
                p.StandardError.ReadToEndAsync();
                p.StandardOutput.ReadToEnd();
                // A program that hangs fails the test instead of blocking it.
                Assert.True(p.WaitForExit(timeout));
                return p.ExitCode;
            }
        }

        /// <summary>
        /// Each local mail user's password is its user name.
        /// </summary>
        static ImapClient Open(string user)
        {
            var c = new ImapClient();
            // Port 993 uses TLS from the first byte.
            c.Connect("localhost", 993, SecureSocketOptions.SslOnConnect);
            c.Authenticate(user, user);
            return c;
        }

        /// <summary>Empties the service's inbox and puts the given mail in it, unread.</summary>
        public static void Deliver(params MimeMessage[] messages)
        {
            using (var c = Open("kaisuke"))
            {
                c.Inbox.Open(FolderAccess.ReadWrite);
                // Existing mail is flagged deleted and expunged, so only the given messages
                // remain.
                var all = c.Inbox.Search(SearchQuery.All);
                if (all.Count > 0)
                {
                    c.Inbox.AddFlags(all, MessageFlags.Deleted, true);
                    c.Inbox.Expunge();
                }
                foreach (var m in messages)
                    c.Inbox.Append(m);
                // Sends LOGOUT before the connection closes.
                c.Disconnect(true);
            }
        }

        public static int InboxCount()
        {
            using (var c = Open("kaisuke"))
            {
                c.Inbox.Open(FolderAccess.ReadOnly);
                // Counts every message, read or not, so the inbox reads empty only once the
                // service has moved or deleted each one.
                return c.Inbox.Count;
            }
        }

        /// <summary>The service's mail from the given test's helpers found in its processed folder.</summary>
        public static int Processed(string tag)
        {
            using (var c = Open("kaisuke"))
            {
                var f = c.GetFolder(ProcessedFolder);
                f.Open(FolderAccess.ReadOnly);
                // The tag in the sender's address picks out this test's mail.
                return f.Search(SearchQuery.FromContains(tag)).Count;
            }
        }

        static IList<UniqueId> Found(ImapClient c, string to)
        {
            c.Inbox.Open(FolderAccess.ReadOnly);
            return c.Inbox.Search(SearchQuery.ToContains(to));
        }

        /// <summary>Mail delivered to the helper user's inbox for the address, waiting until count have come.</summary>
        public static List<MimeMessage> WaitFor(string to, int count)
        {
            using (var c = Open("helper"))
            {
                // Waits up to 200 × 100 ms, 20 seconds, for count matching mails.
                for (int i = 0; i < 200 && Found(c, to).Count < count; i++)
                    Thread.Sleep(100);
                // A further half second lets extra mail arrive, so callers using Single also catch
                // duplicates.
                Thread.Sleep(500);
                return Found(c, to).Select(n => c.Inbox.GetMessage(n)).ToList();
            }
        }
    }
}
