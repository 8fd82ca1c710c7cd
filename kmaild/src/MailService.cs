/*
 * Runs a Windows service that emails schedules to helpers, polls an IMAP inbox and logs its own
 * activity. The retry timer drives startup: OnStart arms it, and its first firing calls
 * ReadSettings, which loads the configuration, schedules the daily send on _timer1, optionally
 * starts the per-minute _timer2, and launches the receive worker. When the worker ends, its
 * completion handler re-arms the retry timer, which restarts the worker up to ten times in a row;
 * _retryCount is reset after every completed poll. Every send and every poll first calls ReadDB to
 * rebuild the caches, under the same lock that Log uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using System.Threading;
using System.ServiceProcess;
using System.ComponentModel;
using System.Collections.Generic;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Model.Schedule;
using Smdn.Net.Imap4.Client;
using Timer = System.Timers.Timer;

namespace kmaild
{
    /// <summary>
    /// The logs and the relative paths used by the settings load land beside the executable,
    /// because the constructor sets the current directory to the application base directory.
    /// </summary>
    public class MailService : ServiceBase
    {
        /// <summary>
        /// Stays null until ReadSettings succeeds, and timerRetry_Elapsed reads null as "settings
        /// not loaded yet".
        /// </summary>
        MailSettings _mailSettings;
        readonly Timer _timer1;
        readonly Timer _timer2;
        readonly Timer _timerRetry;
        /// <summary>
        /// Holds the minute of the last _timer2 run, so a run happens at most once per clock
        /// minute; -1 lets the first firing run.
        /// </summary>
        int _prevMin = -1;
        /// <summary>
        /// Counts consecutive startup or receive restarts; at 10 the retry timer stops re-arming
        /// itself.
        /// </summary>
        int _retryCount = 0;
        /// <summary>
        /// Shared by Log and ReadDB, so timer threads and the worker thread rebuild caches one at a
        /// time and do not open the log file together.
        /// </summary>
        static readonly object _lockObject = new Object();

        public MailService()
        {
            InitializeComponent();

            // カレントディレクトリをアプリケーションが置かれた場所に移動させておく
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            _timer1 = new Timer();
            _timer1.Elapsed += new System.Timers.ElapsedEventHandler(timer1_Elapsed);

            // timer2, fires about every minute
            _timer2 = new Timer();
            // Fires just under once a minute (59.9 s), so no clock minute is skipped; a second
            // firing in the same minute is filtered out by _prevMin.
            _timer2.Interval = 59900;
            _timer2.Elapsed += new System.Timers.ElapsedEventHandler(timer2_Elapsed);

            _timerRetry = new Timer();
            // Fires once per Start, so each path that wants another attempt restarts it
            // explicitly.
            _timerRetry.AutoReset = false;
            _timerRetry.Elapsed += new ElapsedEventHandler(timerRetry_Elapsed);
        }

        
        /// <summary>
        /// Appends one timestamped line, such as "2001/02/03 04:05:06.789 t1: 3/5 sent", under the
        /// shared lock.
        /// </summary>
        static void Log(string log)
        {
            lock (_lockObject) {
                using (FileStream fs = new FileStream("PeldevexMailService.log", FileMode.Append, FileAccess.Write, FileShare.None)) {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8"))) {
                        sw.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), log));
                    }
                }
            }
        }

        /// <summary>
        /// Writes to a separate error file without taking the lock.
        /// </summary>
        static void LogErr(string txt)
        {
            using (FileStream fs = new FileStream("kmaild.error.log", FileMode.Append, FileAccess.Write, FileShare.None)) {
                using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("UTF-8"))) {
                    sw.WriteLine(string.Format("{0} {1}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), txt));
                }
            }
        }

        /// <summary>
        /// Exceptions from loading are not caught here; they propagate to timerRetry_Elapsed, which
        /// counts them and schedules another try.
        /// </summary>
        void ReadSettings()
        {
            // 設定ファイル読み込み
            PeldevexUtil.LoadPeldevexConfig();
            MailSettings s = new DbSerializer(typeof(MailSettings)).Deserialize() as MailSettings;
            if (!MailUtil.IsValid(s)) {
                Log(string.Format("init: config error"));
                // Stopping the service runs OnStop, which halts every timer; _mailSettings stays
                // null.
                Stop(); return;
            }
            if (PeldevexUtil.IsFreeMode()) {
                Log(string.Format("init: usage limits"));
                Stop(); return;
            }
            // Polling is held to at least 30 s, so a configured 10 becomes 30.
            if (s.PollingSecond < 30) s.PollingSecond = 30;
            // Assigned before SetTimerSchedule, which reads TimeHourMinute from it.
            _mailSettings = s;

            // メール送信タイマー設定
            SetTimerSchedule();
            _timer1.Start();

            // 送信前日分送信
            if (_mailSettings.PrevMinute > 0) {
                Log(string.Format("t2: run every minute"));
                _timer2.Start();
            }

            // 受信
            if (!string.IsNullOrEmpty(_mailSettings.RecvSvr)) {
                Log(string.Format("recv: start; sleep every {0}s", s.PollingSecond));
                // The receive loop runs only when a receive server is configured.
                bgWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// キャッシュDBデータ読み込み
        /// </summary>
        void ReadDB()
        {
            // Caches are rebuilt on every run, so each send or poll sees the current database
            // contents.
            lock (_lockObject) {
                PeldevexCache.BuildKaigoServiceCache();
                PeldevexCache.BuildServiceCache();
                PeldevexCache.BuildHelperCache();
                PeldevexCache.BuildRiyouCache();
            }
        }


        /// <summary>
        /// date日のスケジュールでメールを送信する
        /// </summary>
        void DoProcess1(DateTime date)
        {
            ReadDB();
            SendHelper[] shs = MailUtil.SendScdMail(_mailSettings, date, false);
            // Each returned entry records whether its helper's mail went out.
            int cnt = shs.Count(n => n.sent);
            Log(string.Format("t1: {0}/{1} sent", cnt, shs.Length));

            // 確認メール送信
            if (_mailSettings.NotifyAdmin && !string.IsNullOrEmpty(_mailSettings.ErrorNotify)) {
                StringBuilder sb = new StringBuilder();
                sb.Append(date.ToString("yyyy/M/d")); sb.Append("のスケジュール内容確認通知です。\n\n");
                // Arguments are swapped on purpose: {1} is the total and {0} is the sent count,
                // giving for example "5人中3人に送信しました".
                sb.AppendFormat("{1}人中{0}人に送信しました。\n\n", cnt, shs.Length);
                sb.Append("ヘルパー名 - 送信済(o/x)\n");
                // Sorting on !sent puts the sent helpers (key false) before the failed ones.
                foreach (SendHelper sh in shs.OrderBy(n => !n.sent))
                    sb.AppendFormat("{0} - {1}\n", sh.h.GetName(HlpViewType.Fullname), sh.sent ? "o" : "x");
                MailUtil.FwdMail(_mailSettings, date.ToString("yyyy/M/d") + " 内容通知", sb.ToString());
            }
        }

        /// <summary>
        /// 送信前日分のスケジュールが存在するものを送信する
        /// </summary>
        void DoProcess2(DateTime time)
        {
            ReadDB();
            SendHelper[] shs = MailUtil.SendPrevScdMail(_mailSettings, time);
            // Logs only when there was something to send, so idle minutes add no log lines.
            if (shs.Count() > 0) {
                int cnt = shs.Count(n => n.sent);
                Log(string.Format("t2: {0}/{1} sent", cnt, shs.Length));
            }
        }

        /// <summary>
        /// メイン処理タイマー
        /// </summary>
        void timer1_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try {
                DoProcess1(DateTime.Today.AddDays(1)); // メイン処理は、明日のスケジュールが対象
            }
            catch (Exception ex) {
                Log("t1: " + ex.Message);
                LogErr("t1: " + ex.Message);
            }

            // Runs even after an exception, so one failed day does not stop later daily sends.
            SetTimerSchedule(); // 次回起動
        }

        /// <summary>
        /// 起動スケジュール時刻をセット
        /// </summary>
        void SetTimerSchedule()
        {
            DateTime now = DateTime.Now;
            int time = _mailSettings.TimeHourMinute; // HHmm
            // Minutes from now until the configured HHmm. With 1830 at 17:05: 1110 - 1025 = 85.
            int mins = (time/100)*60 + time%100 - (now.Hour*60+now.Minute);
            // At 18:30 the difference is 0, which becomes 1440, so the next run is a full day
            // later; at 19:00, -30 becomes 1410.
            if (mins < 1) mins += 1440; // 明日以降

            // 85 minutes becomes 5,100,000 ms.
            _timer1.Interval = mins * 60 * 1000; // From now until specified time; in milliseconds
            Log(string.Format("t1: run after {0}h{1}m", mins/60, mins%60));
        }

        /// <summary>
        /// スケジュール送信タイマー
        /// </summary>
        void timer2_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // every minute
            var dt = DateTime.Now;
            if (_prevMin == dt.Minute) return;

            _prevMin = dt.Minute;
            try {
                DoProcess2(dt);
            }
            catch (Exception ex) {
                Log("t2: " + ex.Message);
                LogErr("t2: " + ex.Message);
            }
        }
        
        /// <summary>
        /// 受信サービスリトライ
        /// </summary>
        void timerRetry_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // retry LIMIT exceeded
            if (_retryCount == 10) {
                // If settings never loaded, the service stops. Otherwise only receiving gives up,
                // and the send timers keep running.
                if (_mailSettings == null) {
                    Log(string.Format("init: retry limit exceeded"));
                    LogErr(string.Format("init: retry limit exceeded"));
                    Stop();
                }
                else {
                    Log(string.Format("recv: retry limit exceeded"));
                    LogErr(string.Format("recv: retry limit exceeded"));
                }
                // Returns without re-arming, which ends the retry chain.
                return;
            }

            if (_mailSettings == null) {
                // 設定ファイル読み込み失敗なら再試行
                try {
                    ReadSettings();
                    // ReadSettings can also return without throwing after calling Stop, leaving
                    // _mailSettings null; no retry is armed then.
                    _retryCount = 0;
                }
                catch (Exception ex) {
                    _retryCount++;
                    Log("retry: " + ex.Message);
                    // Waits 60 s after a failed load instead of the default interval used for the
                    // first attempt.
                    _timerRetry.Interval = 60 * 1000; // 60s
                    _timerRetry.Start();
                }
                return;
            }

            // 受信接続が切れてたら再試行
            if (!bgWorker.IsBusy) {
                // Runs only when the worker has ended. If it is still busy, nothing is re-armed
                // here, because its own completion handler starts this timer again.
                _retryCount++;
                Log("recv: restart");
                bgWorker.RunWorkerAsync();
                _timerRetry.Interval = 60 * 1000; // 60s
                _timerRetry.Start();
            }
        }

        /// <summary>
        /// 受信タスク
        /// </summary>
        void bgWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Cancellation is checked only between poll cycles, so a stop request takes effect
            // after the current poll and sleep.
            while (!bgWorker.CancellationPending) {
                int nIn = 0, nOut = 0, nOther = 0;
                StringBuilder sb = new StringBuilder();

                ReadDB();

                // Each cycle opens a fresh connection. A connect or fetch exception ends DoWork,
                // and RunWorkerCompleted then logs it and re-arms the retry timer.
                using (ImapClient cli = new ImapClient(_mailSettings.RecvSvr, true, _mailSettings.User))
                {
                    cli.Connect(_mailSettings.Pass);
                    ImapOpenedMailboxInfo inbox = cli.OpenInbox();
                    // Every handled message is moved into this folder, so it is not fetched again
                    // as unseen.
                    ImapMailboxInfo procedMailbox = cli.GetOrCreateMailbox("かいすけ処理済");
                    
                    // fetch only unseen messages
                    foreach (ImapMessageInfo msg in inbox.GetMessages(Smdn.Net.Imap4.ImapSearchCriteria.Unseen, ImapMessageFetchAttributeOptions.StaticAttributes))
                    {
                        string subj = msg.EnvelopeSubject;
                        var date = msg.EnvelopeDate.GetValueOrDefault();

                        // 入退チェック
                        if (_mailSettings.InOutCheck && subj != null) {
                            // Expected subject: four ';'-separated parts, the second being "I" or
                            // "O", then the schedule id and the helper id. For example
                            // "x;I;123;45" is a check-in for schedule 123 by helper 45.
                            string[] param = subj.Split(';');
                            if (param.Length == 4) {
                                if (param[1] == "I") { // 入り
                                    int scd, hlp;
                                    // A bad number or a sender that does not match the helper
                                    // moves the message away without recording or forwarding it.
                                    if (!int.TryParse(param[2], out scd) || !int.TryParse(param[3], out hlp) || !IsFromHelper(msg, hlp)) { msg.MoveTo(procedMailbox); continue; }
                                    DateTime dt = date.DateTime;
                                    // HHmm from the header date's own clock time, not converted to
                                    // local time; 09:05 gives 905, and a missing date gives 0.
                                    int time = dt.Hour * 100 + dt.Minute;
                                    bool ret = SynoTec.Util.JissekiService.SetScdJisseki(
                                        PeldevexUtil.peldevex_config, scd, hlp, default(JissekiType), time, -1);
                                    // The confirmation mail and the count happen only when the
                                    // record was accepted.
                                    if (ret) {
                                        MailUtil.SendInMail(_mailSettings, scd, hlp, time);
                                        nIn++;
                                    }
                                }
                                else if (param[1] == "O") { // 退勤
                                    int scd, hlp;
                                    if (!int.TryParse(param[2], out scd) || !int.TryParse(param[3], out hlp) || !IsFromHelper(msg, hlp)) { msg.MoveTo(procedMailbox); continue; }
                                    DateTime dt = date.DateTime;
                                    int time = dt.Hour * 100 + dt.Minute;
                                    bool ret = SynoTec.Util.JissekiService.SetScdJisseki(
                                        PeldevexUtil.peldevex_config, scd, hlp, default(JissekiType), -1, time);
                                    if (ret) {
                                        MailUtil.SendOutMail(_mailSettings, scd, hlp, time);
                                        nOut++;
                                    }
                                }
                                // Any four-part subject, even one with an unknown second part, is
                                // filed here and never forwarded.
                                msg.MoveTo(procedMailbox); continue;
                            }
                        }

                        var from = msg.Envelope.From[0];
                        // Every other message is added to the summary that is forwarded after the
                        // loop.
                        sb.AppendFormat("・{0}\n  {1} from {2}@{3}\n", subj ?? "件名無し", date.ToLocalTime(), from.Mailbox, from.Host);
                        if (string.Compare(from.Mailbox, "mailer-daemon", true) == 0) {
                            // For mailer-daemon mail, takes the second raw line starting with "To:
                            // ", skipping the first; it is null when there are fewer than two such
                            // lines.
                            string to = msg.ReadAllLines().Where(n => n.StartsWith("To: ")).Skip(1).FirstOrDefault();
                            sb.AppendFormat("【このメールは必ず確認してください】{0}\n\n", to);
                        }
                        nOther++;
                        msg.MoveTo(procedMailbox);
                    }
                }

                // In/out counts are logged only when checking is enabled and something was
                // recorded.
                if (_mailSettings.InOutCheck && (nIn > 0 || nOut > 0)) {
                    Log(string.Format("recv: in:{0} out:{1}", nIn, nOut));
                }

                if (nOther > 0) {
                    if (!string.IsNullOrEmpty(_mailSettings.ErrorNotify)) {
                        Log(string.Format("recv: fwd #{0}", nOther));
                        // One summary mail covers all the other messages from this cycle.
                        MailUtil.FwdMail(_mailSettings, "かいすけ受信メール転送", 
                            string.Format("受信メール一覧({0}件)\n{1}", nOther, sb));
                    } else {
                        Log(string.Format("recv: received #{0}", nOther));
                    }
                }

                // A completed cycle resets the count, so a later disconnect gets ten fresh
                // restarts.
                _retryCount = 0;
                Thread.Sleep(_mailSettings.PollingSecond * 1000); // 待機
            }
        }

        /// <summary>
        /// 送信者がヘルパーのアドレス(テスト送信先があればそのアドレス)か
        /// </summary>
        bool IsFromHelper(ImapMessageInfo msg, int hlp)
        {
            // TestTo replaces the helper's own address when set. Either value may list several
            // addresses separated by commas; each is trimmed and compared, ignoring case, with
            // mailbox@host of the first From. No address means false.
            Helper h = PeldevexCache.GetHelperByID(hlp);
            string addr = string.IsNullOrEmpty(_mailSettings.TestTo) ? (h == null ? null : h.mail) : _mailSettings.TestTo;
            var from = msg.Envelope.From[0];
            return !string.IsNullOrEmpty(addr) && addr.Split(',').Any(n => string.Compare(n.Trim(), from.Mailbox + "@" + from.Host, true) == 0);
        }

        void bgWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The retry timer is armed whether the worker failed, finished or was cancelled.
            if (e.Error != null) {
                Log("recv: " + e.Error.Message);
            }

            // 受信再起動
            _timerRetry.Start();
        }

        protected override void OnStart(string[] args)
        {
            // With the timer's default interval, the first firing comes shortly after start;
            // _mailSettings is still null then, so it goes down the settings-loading path.
            _timerRetry.Start();
            Log("kmaild: OnStart()");
        }

        protected override void OnStop()
        {
            StopSvc();
            Log("kmaild: OnStop()");
        }

        protected override void OnShutdown()
        {
            StopSvc();
            Log("kmaild: OnShutdown()");
            base.OnShutdown();
        }

        void StopSvc()
        {
            _timer1.Stop();
            _timer2.Stop();
            _timerRetry.Stop();
            // Only requests cancellation; the worker leaves its loop at the next check.
            bgWorker.CancelAsync();
        }

        private System.ComponentModel.IContainer components;
        private System.ComponentModel.BackgroundWorker bgWorker;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// component initializer
        /// </summary>
        void InitializeComponent()
        {
            this.bgWorker = new System.ComponentModel.BackgroundWorker();
            // 
            // bgWorker
            // 
            this.bgWorker.WorkerSupportsCancellation = true;
            this.bgWorker.DoWork += new DoWorkEventHandler(bgWorker_DoWork);
            this.bgWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorker_RunWorkerCompleted);
            // 
            // MailService
            // 
            this.CanShutdown = true;
            this.ServiceName = "kmaild";
        }
    }
}
