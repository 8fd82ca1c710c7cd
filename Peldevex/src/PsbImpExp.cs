/*
 * Runs a one-month transfer between a PSB database file and this program's database on a
 * BackgroundWorker, listing each step's rows and closing itself after a countdown. The caller sets
 * ImpExpState and calls StartProcess. An import starts the worker at once; an export calls
 * PsbExpExecEx, and the Start button later runs the worker with the stored month. DoWork sends the
 * work to PsbImpExec or PsbExpExec, and each step reports a heading and rows through
 * ReportProgress for the UI thread to append. RunWorkerCompleted clears isProcessing, which
 * FormClosing checks, and starts the timer that counts closeCount down to the close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Peldevex
{
    public partial class PsbImpExp : Form
    {
        /// <summary>
        /// Import or Export; it must be set before Load and StartProcess, because both switch on
        /// it.
        /// </summary>
        public ImpExpState ImpExpState;
        /// <summary>
        /// The year and month that name the PSB files to open; set only by the public constructor.
        /// </summary>
        Tuple<int, int> psbYm;
        /// <summary>
        /// The year and month whose data is moved, which StartProcess sets; it can differ from
        /// psbYm when StartProcess(y, m) is used.
        /// </summary>
        Tuple<int, int> ym;

        private IContainer components;
        private Label label1;
        private Button button1;
        private ListView listView1;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        private BackgroundWorker backgroundWorker1;
        private Timer timer1;

        /// <summary>
        /// Starts true, so the user cannot close the window until a run completes; the Start button
        /// sets it true again for a new export.
        /// </summary>
        bool isProcessing = true;
        /// <summary>
        /// Seconds shown on the close button after a run; it is never reset, so the countdown
        /// happens only once per form.
        /// </summary>
        int closeCount = 10;

        private PsbImpExp()
        {
            this.InitializeComponent();
            SynoTec.View.PeldevexForm.InitPeldevexForm(this);
        }

        /// <summary>
        /// Sets psbYm only; ym stays null until StartProcess runs.
        /// </summary>
        public PsbImpExp(int psbyear, int psbmonth)
            : this()
        {
            this.psbYm = Tuple.Create(psbyear, psbmonth);
        }

        private void PsbImpExp_Load(object sender, EventArgs e)
        {
            SynoTec.View.PeldevexForm.MoveFormToMouse(this);

            // An import closes when pressed because StartProcess has already started its work; an
            // export waits for the Start press.
            switch (ImpExpState)
            {
                case ImpExpState.Import:
                    this.button1.Text = "閉じる";
                    break;
                case ImpExpState.Export:
                    this.button1.Text = "開始";
                    break;
            }
        }

        private void PsbImpExp_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Only a close by the user is held back while work runs; other close reasons pass
                // through.
                e.Cancel = this.isProcessing;
            }
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument is always the ym tuple passed to RunWorkerAsync.
            var arg = (Tuple<int, int>)e.Argument;

            switch (ImpExpState)
            {
                case ImpExpState.Import:
                    PsbImpExec(arg.Item1, arg.Item2);
                    break;
                case ImpExpState.Export:
                    PsbExpExec(arg.Item1, arg.Item2);
                    break;
            }
        }

        /// <summary>
        /// UserState is the step's heading and its rows {kind, code, text}.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            var step = (Tuple<string, string[][]>)e.UserState;

            this.label1.Text = step.Item1;
            this.listView1.Items.AddRange(step.Item2.Select(n => new ListViewItem(n)).ToArray());
        }

        /// <summary>
        /// A failure thrown out of the work reaches here as e.Error and is listed as an ERR row.
        /// The dialog then closes by itself after closeCount seconds.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                this.listView1.Items.Add(new ListViewItem(new string[] { "ERR", (ImpExpState == ImpExpState.Import) ? "インポート失敗" : "エクスポート失敗", e.Error.Message }));
            }

            // Cleared here, on the UI thread, so that the countdown's Close is not cancelled by
            // FormClosing.
            this.isProcessing = false;
            this.button1.Text = string.Format("閉じる({0})", this.closeCount);
            this.button1.Enabled = true;
            this.timer1.Start();
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // With closeCount at 10, the tenth tick brings it to 0, stops the timer and closes the
            // form.
            this.closeCount--;
            this.button1.Text = string.Format("閉じる({0})", this.closeCount);

            if (this.closeCount <= 0)
            {
                this.timer1.Stop();
                this.Close();
            }
        }

        /// <summary>
        /// On an export the first press starts writing the checked month; otherwise it closes.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // A running timer means a run has finished, so a later press closes the form instead
            // of exporting again.
            if (ImpExpState == ImpExpState.Export && !this.timer1.Enabled)
            {
                this.isProcessing = true;
                this.button1.Enabled = false;
                // Rows from an earlier run are cleared so that only this run's results are listed.
                this.listView1.Items.Clear();
                this.backgroundWorker1.RunWorkerAsync(this.ym);
                return;
            }

            this.Close();
        }
        public void StartProcess()
        {
            // Copies psbYm so the work uses the PSB file's own month.
            this.ym = Tuple.Create(this.psbYm.Item1, this.psbYm.Item2);

            switch (ImpExpState)
            {
                case ImpExpState.Import:
                    this.backgroundWorker1.RunWorkerAsync(this.ym);
                    break;
                case ImpExpState.Export:
                    PsbExpExecEx(this.ym.Item1, this.ym.Item2, true);
                    break;
            }
        }

        public void StartProcess(int y, int m)
        {
            this.ym = Tuple.Create(y, m);

            switch (ImpExpState)
            {
                case ImpExpState.Import:
                    this.backgroundWorker1.RunWorkerAsync(this.ym);
                    break;
                case ImpExpState.Export:
                    PsbExpExecEx(y, m, true);
                    break;
            }
        }

        private void PsbImpExec(int y,int m)
        {
            // File paths come from psbYm, while y and m only choose which month's plan data is
            // imported.
            string srcPath = SynoTec.PeldevexUtil.GetPsbJName(this.psbYm.Item1, this.psbYm.Item2, ".mdb");
            string regPath = SynoTec.PeldevexUtil.GetPsbKName(this.psbYm.Item1, this.psbYm.Item2);

            SynoTec.PeldevexDbCore psb_db = new SynoTec.PeldevexDbCore();
            if (!psb_db.Open(srcPath))
            {
                // If the PSB file cannot be opened, the method returns without rows or an error,
                // and the caches are not rebuilt.
                return;
            }
            // Every import step writes through one transaction on this program's database, so a
            // failure in any step undoes all of them.
            using (SynoTec.PeldevexDbCore kk_db = new SynoTec.PeldevexDbCore(SynoTec.PeldevexUtil.peldevex_config))
            using (dynamic dtan = kk_db.GetTransaction())
            {
                try
                {
                    List<string[]> errList = new List<string[]>();

                    //ヘルパーインポート
                    this.ImportPsbH(psb_db, kk_db, errList, dtan);
                    this.backgroundWorker1.ReportProgress(0, Tuple.Create("ヘルパーインポート", errList.ToArray()));
                    // ToArray copies the rows before the list is cleared, so the reported step
                    // keeps its rows.
                    errList.Clear();

                    //利用者インポート
                    this.ImportPsbR(psb_db, kk_db, errList, dtan);
                    this.backgroundWorker1.ReportProgress(0, Tuple.Create("自立支援利用者インポート", errList.ToArray()));
                    errList.Clear();

                    //自立支援利用者計画データ取込
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control && (Control.ModifierKeys & Keys.Shift) == Keys.Shift)
                    {
                        // Runs only when Ctrl and Shift are both held at the moment of this check.
                        this.ImportPsbSkd(psb_db, kk_db, errList, y, m, dtan);
                        this.backgroundWorker1.ReportProgress(0, Tuple.Create("自立支援計画データインポート", errList.ToArray()));
                        errList.Clear();
                    }
                    // The first file is closed so that the same object can open the second PSB
                    // file.
                    psb_db.Close();

                    // If the second file cannot be opened, its steps are skipped and the earlier
                    // steps still commit.
                    if (psb_db.Open(regPath))
                    {
                        //介護保険利用者インポート
                        this.ImportPsbRK(psb_db, kk_db, errList, dtan);
                        this.backgroundWorker1.ReportProgress(0, Tuple.Create("介護保険利用者インポート", errList.ToArray()));
                        errList.Clear();

                        // The kaigo plan import also depends on a setting in the program's
                        // configuration.
                        if (SynoTec.PeldevexUtil.peldevex_config2.PsbImpKaigo)
                        {
                            //介護保険利用者計画データ取込
                            this.ImportPsbSkdK(psb_db, kk_db, errList, y, m, dtan);
                            this.backgroundWorker1.ReportProgress(0, Tuple.Create("介護保険計画データインポート", errList.ToArray()));
                            errList.Clear();
                        }

                    }

                    psb_db.Close();
                    dtan.Commit();
                }
                catch (Exception)
                {
                    //ロールバック
                    dtan.Rollback();
                    psb_db.Close();
                    // The failure is rethrown after the rollback, so RunWorkerCompleted shows it
                    // as an ERR row.
                    throw;
                }
            }

            //キャッシュを更新する
            SynoTec.PeldevexCache.BuildKaigoServiceCache();
            // The caches are rebuilt only after a commit; a rethrown failure skips them.
            SynoTec.PeldevexCache.BuildServiceCache();
            SynoTec.PeldevexCache.BuildHelperCache();
            SynoTec.PeldevexCache.BuildRiyouCache();
            SynoTec.PeldevexCache.BuildRiyouServiceCache();

        }

        private void PsbExpExec(int y, int m)
        {
            string srcPath = SynoTec.PeldevexUtil.GetPsbJName(this.psbYm.Item1, this.psbYm.Item2, ".mdb");
            // An .ldb file beside the .mdb is the Access lock file, which means the PSB file is
            // still open elsewhere.
            if (System.IO.File.Exists(SynoTec.PeldevexUtil.GetPsbJName(this.psbYm.Item1, this.psbYm.Item2, ".ldb")))
            {
                MessageBox.Show("PSBの編集画面を閉じてから再度実行してください。", "確認");
                return;
            }

            SynoTec.PeldevexDbCore psb_db = new SynoTec.PeldevexDbCore();
            if (!psb_db.Open(srcPath))
            {
                return;
            }
            // {1:00} pads the month to two digits, so month 5 matches 利用日 values that start with
            // the year followed by 05.
            string sql = string.Format("SELECT COUNT(*) FROM keikakudat WHERE 利用日 LIKE '{0}{1:00}%'", y, m);
            // When the month already has rows, the user must confirm their replacement; Cancel is
            // the default button.
            if (Convert.ToInt32(psb_db.ExecuteScalar(sql)) > 0 &&
                MessageBox.Show("計画データが既に入っているようです。\r\nそのデータを削除して入れ直しますがよろしいですか？",
                "確認",
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                psb_db.Close();
                return;
            }
            List<string[]> errList = new List<string[]>();
            // The source database is opened from the program's configuration, and the transaction
            // covers only the PSB file.
            SynoTec.PeldevexDbCore kk_db = new SynoTec.PeldevexDbCore(SynoTec.PeldevexUtil.peldevex_config);
            using (dynamic dtan = psb_db.GetTransaction())
            {
                try
                {
                    //keikakudatから削除
                    sql = string.Format("DELETE FROM keikakudat WHERE 利用日 LIKE '{0}{1:00}%'", y, m);

                    using (dynamic command = psb_db.GetCommand())
                    {
                        command.Transaction = dtan;
                        command.CommandText = sql;
                        command.ExecuteNonQuery();
                    }
                    // The delete and the inserts share the transaction, so a failure puts back the
                    // month's old rows.
                    this.ExportPsbSkdEx(kk_db, psb_db, errList, y, m, dtan);

                    dtan.Commit();
                }
                catch (Exception ex)
                {
                    //ロールバック
                    dtan.Rollback();
                    // The failure is not rethrown; it becomes an ERR row, and the worker then
                    // completes without an error.
                    errList.Add(new string[] { "ERR", "エクスポート失敗", ex.Message });
                }
            }
            psb_db.Close();
            kk_db.Close();
            // The rows are reported only after both databases are closed, whether the run
            // committed or rolled back.
            this.backgroundWorker1.ReportProgress(0, Tuple.Create("自立支援計画データエクスポート", errList.ToArray()));

        }

        /// <summary>
        /// The reverse of ImportPsbSkd: each plan of the month for a PSB client under a PSB
        /// service becomes one keikakudat row per billed helper (seiq 1), or one row with no
        /// helper code. Every row is listed; the rows are written only under a transaction, so
        /// a null trans only checks.
        /// </summary>
        private void ExportPsbSkdEx(SynoTec.PeldevexDbCore fromdb, SynoTec.PeldevexDbCore todb, List<string[]> infoList, int y, int m, dynamic trans)
        {
            using (dynamic sel = fromdb.GetCommand())
            {
                // A left join on seiq 1 gives one row for each billed helper, and a null helper
                // when there is none. psbcd -1 leaves out clients with no PSB code.
                sel.CommandText = "SELECT t4.psbcd, t1.srv, t3.user, t1.ymd, t1.sthm, t1.edhm, t1.mvhm FROM scd AS t1" +
                    " INNER JOIN riyou AS t4 ON t1.riy=t4.id" +
                    " LEFT OUTER JOIN scdsub AS t2 ON t1.id=t2.scd AND t2.seiq=1" +
                    " LEFT OUTER JOIN helper AS t3 ON t2.hlp=t3.id" +
                    " WHERE t1.ymd BETWEEN @st AND @ed AND t4.psbcd <> -1" +
                    " ORDER BY t1.ymd, t1.sthm, t4.psbcd";
                // The dates are yyyymmdd integers. For month 4 this adds 401, and the upper bound
                // adds 431, so day 31 covers every month's length.
                sel.Parameters.AddWithValue("@st", y * 10000 + m * 100 + 1);
                sel.Parameters.AddWithValue("@ed", y * 10000 + m * 100 + 31);

                // With no transaction no insert command exists, so the loop only lists rows.
                using (dynamic dr = sel.ExecuteReader())
                using (dynamic cmd = (trans == null) ? null : todb.GetCommand())
                {
                    if (cmd != null)
                    {
                        cmd.Transaction = trans;
                    }

                    while (dr.Read())
                    {
                        string psbcd = dr.GetInt32(0).ToString();
                        string srv = dr.GetString(1);
                        // A plan with no billed helper is written with an empty helper code.
                        string hlpcd = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        int ymd = dr.GetInt32(3);
                        int sthm = dr.GetInt32(4);
                        int edhm = dr.GetInt32(5);
                        int mvhm = dr.GetInt32(6);

                        // KG, OT and other services PSB does not bill stay in this program only.
                        SynoTec.Model.Care.Service sve = SynoTec.PeldevexCache.GetService(srv);
                        // A service missing from the cache counts the same as one that PSB does
                        // not bill.
                        if (sve == null || sve.psb == 0)
                        {
                            continue;
                        }

                        // The row is listed before the command check, so a run with only checks
                        // still shows every plan.
                        infoList.Add(new string[] { "ADD", string.Format("{0} {1:0000}-{2:0000} {3}", ymd, sthm, edhm, srv), "R" + psbcd + " H" + hlpcd });

                        if (cmd == null)
                        {
                            continue;
                        }

                        // The one command is reused for each row, so the parameters from the
                        // previous row are cleared first.
                        cmd.Parameters.Clear();
                        cmd.CommandText = "INSERT INTO keikakudat(利用者コード,支給サービス,ヘルパーコード,利用日,計画開始時間,計画終了時間,計画移動時間) VALUES (@cstcd,@srv,@hlpcd,@ymd,@sthm,@edhm,@mvhm)";
                        cmd.Parameters.AddWithValue("@cstcd", psbcd);
                        cmd.Parameters.AddWithValue("@srv", srv);
                        cmd.Parameters.AddWithValue("@hlpcd", hlpcd);
                        // The date is written as text because keikakudat's 利用日 is matched with
                        // LIKE on a text prefix.
                        cmd.Parameters.AddWithValue("@ymd", ymd.ToString());
                        cmd.Parameters.AddWithValue("@sthm", sthm);
                        cmd.Parameters.AddWithValue("@edhm", edhm);
                        cmd.Parameters.AddWithValue("@mvhm", mvhm);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

    }
}
