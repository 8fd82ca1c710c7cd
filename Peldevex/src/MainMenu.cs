/*
 * Runs the application's main menu. On load it may import the PSB data for the displayed month
 * when the PSB file is newer than the time last recorded in config. It hides the PSB buttons when
 * PSB mode or the PSB right is missing, and enables buttons from the user's roles and licence. Two
 * background workers follow: one polls the editflag table every second and raises the static
 * ScdChangedEvent on the UI thread when a counter rises; the other sends an activation request and
 * reacts to the result code, sometimes exiting the application. Most buttons open a window for the
 * year and month chosen in monthPicker.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using SynoTec;
using SynoTec.View;
using System.Net;
using System.Threading;
using SynoTec.Services;

namespace Peldevex
{
    public partial class MainMenu : Form
    {
        /// <summary>
        /// InitializeComponent runs first so the controls and their event wiring exist before the
        /// form is handed to PeldevexForm.InitPeldevexForm.
        /// </summary>
        public MainMenu()
        {
            InitializeComponent();

            PeldevexForm.InitPeldevexForm(this);
        }

        /// <summary>
        /// Static, so schedule windows can subscribe without holding a reference to the menu
        /// instance; it is raised only from EditFlagChecker_ProgressChanged.
        /// </summary>
        public static event EventHandler<EventArgs> ScdChangedEvent;

        /// <summary>
        /// Steps run in order: optional PSB import, hiding PSB buttons, the licence warning,
        /// setting button states, then starting the workers.
        /// </summary>
        private void MainMenu_Load(object sender, EventArgs e)
        {
            this.Text = "かいすけ - " + LoginHelper.name;

            // PSB実績の取り込み。
            if (PeldevexUtil.IsPsbMode())
            {
                // 現在起動しているかいすけの表示月を取り込む。
                int month_key = (DateTime.Now.Year - 2000) * 100 + DateTime.Now.Month;

                string psbname = PeldevexUtil.GetPsbJName(monthPicker.SelectedYear, monthPicker.SelectedMonth, ".mdb");
                if (File.Exists(psbname) == true)
                {
                    // The write time goes through ToString and Parse so it carries only whole
                    // seconds, like the stored string it is compared with; with sub-second
                    // precision an unchanged file would always look newer and be imported again.
                    DateTime psb_date = DateTime.Parse(File.GetLastWriteTime(psbname).ToString());

                    // Imports when nothing is recorded yet, when the month key is later than the
                    // recorded one, or when it is the same month and the file is newer; e.g.
                    // recorded 2403 and now April 2024 gives 2404, so it imports whatever the file
                    // time. The null check comes first, so DateTime.Parse never sees null.
                    if (PeldevexUtil.peldevex_config2.LastChkPsbDate == null ||
                        month_key > PeldevexUtil.peldevex_config2.LastChkPsbMonth ||
                        (
                          month_key == PeldevexUtil.peldevex_config2.LastChkPsbMonth &&
                          psb_date > DateTime.Parse(PeldevexUtil.peldevex_config2.LastChkPsbDate)
                        )
                       )
                    {
                        // PeldevexConfig に保存
                        PeldevexUtil.peldevex_config2.LastChkPsbMonth = month_key;
                        // The config is saved before the import runs, so the same file does not
                        // start another import on a later launch even if this one does not
                        // complete.
                        PeldevexUtil.peldevex_config2.LastChkPsbDate = psb_date.ToString();
                        PeldevexUtil.SavePeldevexConfig();

                        // StartProcess is called before the modal ShowDialog; the using block
                        // disposes the dialog once it closes.
                        using (var psb_ie = new PsbImpExp(monthPicker.SelectedYear, monthPicker.SelectedMonth))
                        {
                            psb_ie.ImpExpState = ImpExpState.Import;
                            psb_ie.StartProcess();
                            psb_ie.ShowDialog();
                        }

                        // 歴史に残す。
                        HistoryLogSvc.HistoryLog(HistoryLogType.PsbImport, String.Format("{0}/{1} {2}", monthPicker.SelectedYear, monthPicker.SelectedMonth, psb_date.ToString("yyyy/MM/dd HH:mm:ss")));

                        PeldevexUtil.UpdateEditFlagMst();
                    }
                }
            }

            // Both PSB buttons sit on the bottom row at y=360, so hiding them lets the form shrink
            // by one button height.
            if (false == PeldevexUtil.IsPsbMode() || false == PeldevexRoleManager.CurrentUserCan(KOps.manage_psb))
            {
                btnPsbExport.Visible = false;
                btnPsbKaigoImport.Visible = false;

                // 画面を小さくする。
                this.Size = new Size(this.Width, this.Height - btnPsbExport.Height);
            }

            // Under the limited free licence, a warning is shown when the user lacks either the
            // settings right or the master right.
            if (LoginHelper.license == LicenseType.LimitedFree)
            {
                if (
                   PeldevexRoleManager.CurrentUserCan(KOps.manage_settings) == false ||
                   PeldevexRoleManager.CurrentUserCan(KOps.manage_master) == false
                   )
                {
                    MessageBox.Show("フリー版の利用制限に達しました。\r\n制限の解除には設定権限が必要になる場合があります。", "かいすけ");
                }
            }

            // Activated is not raised when no window manager activates the form, so the buttons
            // are set by role and licence here once as well.
            MainMenu_Activated(this, EventArgs.Empty);

            // 外部でマスター更新が行われた場合に通知するイベントを作成。
            // MSTだけならDataGridViewでAutoRefreshを使えばメインスレッドでないとエラーになることから少々まどろっこしい。
            EditFlagChecker.RunWorkerAsync();


            // The activation check is started only outside free mode, so activator_Complete never
            // runs in free mode.
            if (PeldevexUtil.IsFreeMode() == false)
            {
                activator.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Runs on each activation, so role changes made in another window take effect when the
        /// user returns to the menu. Roles are applied first and the limited-free block then
        /// overrides some of them.
        /// </summary>
        private void MainMenu_Activated(object sender, EventArgs e)
        {
            btnScdRiy.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_riyou_schedule);
            btnScdHlp.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_helper_schedule);
            btnScdDay.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_day_schedule);
            btnLimitChk.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_print_riyou);
            btnPrtMenu.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_print_all);
            btnPrtMisc.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_print_all);
            btnScdMail.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_mail);
            btnScdCopy.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_copy);
            btnPsbExport.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_psb);
            btnConfig.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_settings);
            btnMasterEdit.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.manage_master);

            // btnPrtMisc, btnConfig and btnMasterEdit are left out here, so under the limited free
            // licence they still follow the user's roles.
            if (LoginHelper.IsLimitedFree() == true)
            {
                // フリー。。制限あり
                btnScdRiy.Enabled = false;
                btnScdHlp.Enabled = false;
                btnScdDay.Enabled = false;
                btnLimitChk.Enabled = false;
                btnPrtMenu.Enabled = false;
                btnScdMail.Enabled = false;
                btnScdCopy.Enabled = false;
                btnPsbExport.Enabled = false;
            }

            // This button depends only on a config flag, not on any role or licence.
            btnPsbKaigoImport.Enabled = PeldevexUtil.peldevex_config2.PsbImpKaigo;
        }


        /// <summary>
        /// Year and month are read once when the window opens; later changes to monthPicker do not
        /// reach an already open window. Each click opens a new window that does not block the
        /// menu.
        /// </summary>
        private void btnScdRiy_Click(object sender, EventArgs e)
        {
            ScdRiyou2 scd = new ScdRiyou2(monthPicker.SelectedYear, monthPicker.SelectedMonth);
            scd.Show();
        }

        private void btnScdHlp_Click(object sender, EventArgs e)
        {
            ScdHelper2 scd = new ScdHelper2(monthPicker.SelectedYear, monthPicker.SelectedMonth);
            scd.Show();
        }

        private void btnScdDay_Click(object sender, EventArgs e)
        {
            ScdHelperDay scd = new ScdHelperDay(monthPicker.SelectedYear, monthPicker.SelectedMonth);
            scd.Show();
        }

        private void btnLimitChk_Click(object sender, EventArgs e)
        {
            PrtSrvLimit sl = new PrtSrvLimit();
            sl.Show();
        }

        private void btnPrtMenu_Click(object sender, EventArgs e)
        {
            PrtMenu prt = new PrtMenu(monthPicker.SelectedYear, monthPicker.SelectedMonth);
            prt.Show();
        }

        private void btnPrtMisc_Click(object sender, EventArgs e)
        {
            PrtMisc prt = new PrtMisc();
            prt.Show();
        }

        private void btnScdMail_Click(object sender, EventArgs e)
        {
            MailDlg prt = new MailDlg();
            prt.Show();
        }

        private void btnScdCopy_Click(object sender, EventArgs e)
        {
            MthCopyMenu cpy = new MthCopyMenu();
            cpy.Show();
        }

        private void btnMasterEdit_Click(object sender, EventArgs e)
        {
            MasterMenu mm = new MasterMenu();
            mm.Show();
        }

        private void btnConfig_Click(object sender, EventArgs e)
        {
            CfgMenu cfg = new CfgMenu();
            // ShowDialog does not dispose the form, hence the explicit Dispose after it closes.
            cfg.ShowDialog();
            cfg.Dispose();
        }

        /// <summary>
        /// Tries the selected month's PSB file, then falls back to the previous month after
        /// confirmation. E.g. selected 2024/4 with no April file: dt_this becomes 2024/3; PsbImpExp
        /// is built for 2024/3 while StartProcess gets 2024/4, so April's plan is written into
        /// March's file. AddMonths(-1) turns January into the previous December.
        /// </summary>
        private void btnPsbExport_Click(object sender, EventArgs e)
        {
            // 次月ファイルがあるか。
            var dt_this = new DateTime(monthPicker.SelectedYear, monthPicker.SelectedMonth, 1);

            if (!File.Exists(PeldevexUtil.GetPsbJName(dt_this.Year, dt_this.Month, ".mdb")))
            {
                dt_this = dt_this.AddMonths(-1);

                if (!File.Exists(PeldevexUtil.GetPsbJName(dt_this.Year, dt_this.Month, ".mdb")))
                {
                    // The message names the selected month, not the fallback month that was also
                    // checked.
                    MessageBox.Show(String.Format("{0}月のPSBデータがありません。", monthPicker.SelectedMonth), "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    if (MessageBox.Show(String.Format("{0}月のPSBデータがありません。\r\n前月のPSBデータに書き込みますか？", monthPicker.SelectedMonth), "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) != DialogResult.OK)
                    {
                        return;
                    }
                }
            }

            using (var psb_ie = new PsbImpExp(dt_this.Year, dt_this.Month))
            {
                psb_ie.ImpExpState = ImpExpState.Export;
                psb_ie.StartProcess(monthPicker.SelectedYear, monthPicker.SelectedMonth);
                psb_ie.ShowDialog();
            }

            // 歴史に残す。
            HistoryLogSvc.HistoryLog(HistoryLogType.PsbExport, String.Format("{0}/{1}", monthPicker.SelectedYear, monthPicker.SelectedMonth));
        }

        /// <summary>
        /// Reads the first two rows of editflag by id: the first is the master counter, the second
        /// the schedule counter. It stores a baseline, then re-reads every second and reacts only
        /// when a value rises; an equal or lower value does nothing. Expects at least two rows.
        /// </summary>
        private void EditFlagChecker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            string sql = "SELECT val FROM editflag ORDER BY id";

            PeldevexDbCore kdb = new PeldevexDbCore(PeldevexUtil.peldevex_realtime);

            PeldevexDbCoreReader dr = kdb.GetSqlReader(sql);

            dr.Read();
            PeldevexUtil.Edit_Flag_Mst = dr.GetInt32(0);

            dr.Read();
            PeldevexUtil.Edit_Flag_Scd = dr.GetInt32(0);

            dr.Close();
            kdb.Close();

            Thread.Sleep(1000);

            while (true != EditFlagChecker.CancellationPending)
            {
                // The same PeldevexDbCore object is reopened on each pass and closed again before
                // the sleep.
                kdb.Open();
                PeldevexDbCoreReader dbr = kdb.GetSqlReader(sql);

                dbr.Read();
                int tmp = dbr.GetInt32(0);

                dbr.Read();
                int tmp2 = dbr.GetInt32(0);

                dbr.Close();
                kdb.Close();

                // E.g. baseline 5, read 6: the three caches are rebuilt here on the worker thread
                // and schedule windows are notified; reading 6 again next pass does nothing.
                if (tmp > PeldevexUtil.Edit_Flag_Mst)
                {
                    PeldevexUtil.Edit_Flag_Mst = tmp;

                    // 参照してるキャッシュ、月が変わらないと反映されなかったので最初からビルド。
                    PeldevexCache.BuildHelperCache();
                    PeldevexCache.BuildRiyouCache();
                    PeldevexCache.BuildRiyouServiceCache();

                    // スケジュール側見えてるときはスケジュールも更新
                    EditFlagChecker.ReportProgress(0);
                }

                // If both counters rise in one pass, ReportProgress runs twice and subscribers are
                // notified twice.
                if (tmp2 > PeldevexUtil.Edit_Flag_Scd)
                {
                    PeldevexUtil.Edit_Flag_Scd = tmp2;

                    // スケジュールの更新（スケジュール側見えてるときとりあえず）
                    EditFlagChecker.ReportProgress(0);
                }

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the thread that started it, here the UI
        /// thread, so handlers can touch controls. Copying the delegate to a local first keeps a
        /// handler that unsubscribes between the null check and the call from causing a null call.
        /// </summary>
        private void EditFlagChecker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // スケジュールに展開。。
            var handler = ScdChangedEvent;
            if (null != handler)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Runs on a worker thread. CountValidRiyHlp is called first because the request template's
        /// {2} and {3} take ValidRiyNum and ValidHlpNum. Both files are read by relative path from
        /// the working directory.
        /// </summary>
        private void activator_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            PeldevexUtil.CountValidRiyHlp();

            // バージョン情報
            StreamReader sr = new StreamReader("version.txt");
            string version = sr.ReadToEnd();
            sr.Close();

            // アクティベーション
            sr = new StreamReader("Activation.txt");
            string req = sr.ReadToEnd();
            sr.Close();

            // The template may span several lines; removing CR, LF and tab makes it a single
            // string before the placeholders {0} to {6} are filled and it is added to the query
            // string.
            req = req.Replace("\r", "");
            req = req.Replace("\n", "");
            req = req.Replace("\t", "");

            req = req.Replace("{0}", PeldevexUtil.peldevex_config2.RegKey);
            req = req.Replace("{1}", PeldevexUtil.peldevex_config2.RegCode);

            req = req.Replace("{2}", PeldevexUtil.ValidRiyNum.ToString());
            req = req.Replace("{3}", PeldevexUtil.ValidHlpNum.ToString());

            req = req.Replace("{4}", PeldevexUtil.GetMacAddr());
            req = req.Replace("{5}", PeldevexUtil.peldevex_config.CertKey);
            req = req.Replace("{6}", version);

            WebClient webcl = new WebClient();
            webcl.Encoding = Encoding.UTF8;
            webcl.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
            webcl.Headers.Add("User-Agent", "Peldevex");

            // The request travels as a GET query string; the reply body is read as XML of type
            // ActivationResult.
            Stream stm = webcl.OpenRead("http://selrodor.example/activation/check.php?req=" + req);

            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(ActivationResult));

            ActivationResult ar;

            using (StreamReader r = new StreamReader(stm))
            {
                ar = serializer.Deserialize(r) as ActivationResult;
            }

            // A non-empty NewKey replaces both the key and the code, and config is saved here on
            // the worker thread; otherwise the stored pair stays as it was.
            if (string.IsNullOrEmpty(ar.NewKey) == false)
            {
                PeldevexUtil.peldevex_config2.RegKey = ar.NewKey;
                PeldevexUtil.peldevex_config2.RegCode = ar.NewCod;

                PeldevexUtil.SavePeldevexConfig();
            }

            // Passed to activator_Complete through e.Result.
            e.Result = ar;
        }

        /// <summary>
        /// Runs on the UI thread, so message boxes and Application.Exit run there. A result code
        /// not listed below falls through with no action.
        /// </summary>
        private void activator_Complete(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            ActivationResult ar = (ActivationResult)e.Result;

            switch (ar.Result)
            {
                // 新規登録OK
                case "NewCertOK":
                    PeldevexUtil.peldevex_config.CertKey = ar.NewCrt;
                    PeldevexUtil.SavePeldevexConfig();
                    break;

                // 継続使用OK
                case "OK":
                    // E.g. DaysLeft 30 shows the warning, 31 shows nothing.
                    if (ar.DaysLeft <= 30)
                    {
                        MessageBox.Show(string.Format("期限切れまで残り{0}日です。\r\n\r\n更新手続きはお早目に。\r\n手続き後は自動で反映されます。", ar.DaysLeft), "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    break;

                // エディション変更規模拡大。エラー。
                case "RiyNumOver":
                    MessageBox.Show("契約規模（エディション）エラー", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    break;
                case "HlpNumOver":
                    MessageBox.Show("契約規模（エディション）エラー", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    break;

                // PC台数オーバー
                case "PcNumOver":
                    MessageBox.Show("契約PC台数エラー", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    break;

                case "UnknownCode":
                    MessageBox.Show("登録されていない登録コードです。", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // UnknownCode clears the key, code and certificate; PcChange below clears only
                    // the certificate, and RiyNumOver, HlpNumOver, PcNumOver and InvalidCode
                    // change no config before exiting.
                    PeldevexUtil.peldevex_config2.RegKey = "";
                    PeldevexUtil.peldevex_config2.RegCode = "";
                    PeldevexUtil.peldevex_config.CertKey = "";
                    PeldevexUtil.SavePeldevexConfig();
                    Application.Exit();
                    break;

                // この登録コードは凍結中です
                case "InvalidCode":
                    MessageBox.Show("登録コードが一時的に無効になっています。\r\n\r\nアーカスサポートまでお問い合わせ下さい。", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Application.Exit();
                    break;

                case "PcChange":
                    MessageBox.Show("再アクティベーションのため\r\nいったん終了します。", "かいすけ", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    PeldevexUtil.peldevex_config.CertKey = "";
                    PeldevexUtil.SavePeldevexConfig();
                    Application.Exit();
                    break;
            }
        }

        /// <summary>
        /// Needs the PSB care-insurance file for the selected month. CheckExistsPsbK may delete the
        /// month's earlier KG rows or cancel the import, and only then is the import run and
        /// logged.
        /// </summary>
        private void btnPsbKaigoImport_Click(object sender, EventArgs e)
        {
            // データセットがあるか。
            if (!File.Exists(PeldevexUtil.GetPsbKName(monthPicker.SelectedYear, monthPicker.SelectedMonth)))
            {
                MessageBox.Show(String.Format("{0}月のPSB介護保険データがありません。", monthPicker.SelectedMonth), "確認", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // 既に取り込んであるか。
            if (CheckExistsPsbK())
            {
                return;
            }

            using (var psb_ie = new PsbImpExp(monthPicker.SelectedYear, monthPicker.SelectedMonth))
            {
                psb_ie.ImpExpState = ImpExpState.Import;
                psb_ie.StartProcess();
                psb_ie.ShowDialog();
            }

            // 歴史に残す。
            HistoryLogSvc.HistoryLog(HistoryLogType.PsbImport, String.Format("{0}/{1}", monthPicker.SelectedYear, monthPicker.SelectedMonth));

            PeldevexUtil.UpdateEditFlagMst();
        }

        /// <summary>
        /// Returns true to stop the import, false to go on. E.g. 2024/4 gives the range '20240401'
        /// to '20240431'; as string comparison it covers every day of the month. With no KG rows it
        /// returns false at once.
        /// </summary>
        private bool CheckExistsPsbK()
        {
            // データセットがあるか。
            string sql = string.Format("SELECT COUNT(id) FROM scd WHERE srv='KG' AND ymd BETWEEN '{0:0000}{1:00}01' AND '{0:0000}{1:00}31'", monthPicker.SelectedYear, monthPicker.SelectedMonth);

            using (var kdc = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                if (int.Parse(kdc.ExecuteScalar(sql).ToString()) > 0)
                {
                    if (MessageBox.Show(String.Format("{0}月の介護保険スケジュールは既にインポート済みです。\r\n再度インポートし直しますか？\r\n※かいすけ側で行った変更はすべてリセットされます。", monthPicker.SelectedMonth), "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
                    {
                        // scdsub rows go first because this subquery finds them through the scd
                        // ids; deleting scd first would leave the subquery empty and the child
                        // rows in place.
                        sql = string.Format("DELETE FROM scdsub WHERE scd IN ( SELECT id FROM scd WHERE srv='KG' AND ymd BETWEEN '{0:0000}{1:00}01' AND '{0:0000}{1:00}31' )", monthPicker.SelectedYear, monthPicker.SelectedMonth);
                        kdc.ExecSqlQuery(sql);

                        sql = string.Format("DELETE FROM scd WHERE srv='KG' AND ymd BETWEEN '{0:0000}{1:00}01' AND '{0:0000}{1:00}31'", monthPicker.SelectedYear, monthPicker.SelectedMonth);
                        kdc.ExecSqlQuery(sql);

                        // The delete is done before the import starts, so cancelling the import
                        // dialog afterwards leaves the month with no KG rows.
                        return false; // Mdb側の処理を続行可能とする。
                    }
                    else
                    {
                        return true;
                    }
                }
                return false;
            }
        }

    }
}
