/*
 * Builds a schedule page as an HTML file on a background worker and shows it in the embedded
 * browser for preview and printing. Each public entry point fills the view list, makes an
 * SkdBuilder and hands it to DoProcess, which calls Start. A view change while a build is running
 * cancels it, and RunWorkerCompleted starts again with the latest choice. While a build runs, the
 * shared SkdBuilder.PrintSettings.UnDisplayHelpers setting holds this screen's value; it is set
 * back when the build ends and when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using SynoTec;
using SynoTec.View;
using SynoTec.Util;

namespace Peldevex {
    /// <summary>
    /// スケジュール印刷プレビュー（月間・日別）
    /// </summary>
    public partial class PrtSchedule : Form {

        /// <summary>
        /// 呼び出し元が Shift キーで書き換える前の「ヘルパーを表示しない」設定。
        /// ファイルを作り終えたとき、閉じたときに設定へ戻す。
        /// </summary>
        public bool org_hide_hlp;

        /// <summary>
        /// この画面で作るファイルに使う「ヘルパーを表示しない」の値
        /// </summary>
        private bool m_hide_hlp;

        /// <summary>
        /// The builder of the last accepted request; it stays null until an entry point passes its
        /// data check, so Start and view changes do nothing before then.
        /// </summary>
        private SkdBuilder m_builder;
        /// <summary>
        /// Set when Start finds the worker busy and read in RunWorkerCompleted, which starts again
        /// instead of showing the cancelled result.
        /// </summary>
        private bool m_restart;
        /// <summary>
        /// True while SetViewList refills the list, so the SelectedIndexChanged events raised by
        /// Clear and by selecting 0 do not start a build.
        /// </summary>
        private bool m_isBusyCombo;

        public PrtSchedule() {
            InitializeComponent();
            PeldevexForm.InitPeldevexForm(this);

            // Read before any entry point runs; DoProcess later reads the setting again into
            // m_hide_hlp, so the two can differ.
            org_hide_hlp = SkdBuilder.PrintSettings.UnDisplayHelpers;
        }

        private void PrtSchedule_Load(object sender, EventArgs e) {
            // The print template is prepared only when the setting is on, as in PrtMisc.
            if (SkdBuilder.PrintSettings.UsePrintTemplate) {
                PrtUtil.MakePrintTemplate();
            }
        }

        #region 印刷処理

        /// <summary>
        /// 月間予定（個人）
        /// </summary>
        public void DoProcessMonthly(int year, int month, int id, SkdUtil.ModeFlag modeFlag) {
            // The list is filled before the builder is made because the current selection is
            // passed in as the starting view type.
            SetViewList(SkdBuilder.ModeMonthlyNames);
            var builder = new SkdBuilder(year, month, id, comboView.SelectedIndex, modeFlag);
            // When the check fails the builder is dropped, so the browser stays empty and the
            // preview button stays disabled.
            if (builder.GetTotalNumber() < 0) {
                //持ってくるデータがない場合
                MessageBox.Show("印刷用データがありません", "エラー");
                return;
            }
            this.Text = string.Format("スケジュール印刷 {0}年{1}月", year, month);
            DoProcess(builder);
        }

        /// <summary>
        /// 月間予定（複数人）
        /// </summary>
        public void DoProcessMonthlyMulti(int year, int month, int[] ids, SkdUtil.ModeFlag modeFlag) {
            SetViewList(SkdBuilder.ModeMonthlyNames);
            var builder = new SkdBuilder(year, month, ids, comboView.SelectedIndex, modeFlag);
            if (builder.GetTotalNumber() <= 0) {
                MessageBox.Show("印刷用データがありません", "エラー");
                return;
            }
            this.Text = string.Format("スケジュール印刷 {0}年{1}月", year, month);
            DoProcess(builder);
        }

        /// <summary>
        /// 日別予定のリスト
        /// </summary>
        /// <param name="ymds">印刷する日(yyyymmdd)</param>
        public void DoProcessDailyList(int[] ymds, List<DailyItem> dailyItems, SkdUtil.ModeFlag modeFlag) {
            // An empty day list returns without a message; only an empty item list shows the
            // error.
            if (ymds.Length == 0) {
                return;
            }
            if (dailyItems.Count == 0) {
                //持ってくるデータがない場合
                MessageBox.Show("印刷用データがありません", "エラー");
                return;
            }
            SetViewList(SkdBuilder.ModeDailyNames);
            var builder = new SkdBuilder(ymds, dailyItems, comboView.SelectedIndex, modeFlag);
            this.Text = string.Format("スケジュール印刷 {0}年{1}月", builder.Year, builder.Month);
            DoProcess(builder);
        }

        /// <summary>
        /// 表示形式の一覧を月間用・日別用に入れ替える（同じ一覧なら選択を残す）
        /// </summary>
        private void SetViewList(string[] names) {
            // The list counts as unchanged when the count and first name match, and then the
            // current selection is kept.
            if (comboView.Items.Count == names.Length && (string)comboView.Items[0] == names[0]) {
                return;
            }
            m_isBusyCombo = true;
            comboView.Items.Clear();
            comboView.Items.AddRange(names);
            comboView.SelectedIndex = 0;
            m_isBusyCombo = false;
        }

        private void DoProcess(SkdBuilder builder) {
            m_builder = builder;
            // The caller may have set the hide-helpers switch for this print (Shift key).
            m_hide_hlp = SkdBuilder.PrintSettings.UnDisplayHelpers;
            Start();
        }

        private void Start() {
            if (m_builder == null) {
                return;
            }
            // A build still running is cancelled and the new one starts when it ends.
            if (backgroundWorker1.IsBusy) {
                // Start runs again after the cancel and reads m_builder at that time, so only the
                // newest view choice gets built.
                m_restart = true;
                backgroundWorker1.CancelAsync();
                return;
            }
            int total = m_builder.GetTotalNumber();
            // Keeps Maximum at least 1, e.g. a total of 0 gives Maximum 1 so the final Value =
            // Maximum fills the bar.
            progressBar1.Maximum = Math.Max(total, 1);
            progressBar1.Value = 0;
            // Both controls are locked for the build; the list is unlocked in RunWorkerCompleted
            // in every case, the button only on success.
            btnPrint.Enabled = false;
            comboView.Enabled = false;
            SkdBuilder.PrintSettings.UnDisplayHelpers = m_hide_hlp;
            backgroundWorker1.RunWorkerAsync(m_builder);
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e) {
            var builder = (SkdBuilder)e.Argument;
            // A false return is treated as a cancellation, so RunWorkerCompleted does not
            // navigate.
            if (!builder.Create(backgroundWorker1)) {
                e.Cancel = true;
                return;
            }
            e.Result = builder.OutputHtmlName;
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e) {
            // Progress is clamped because ProgressBar.Value throws when set above Maximum, e.g.
            // Maximum 1 and a report of 3 gives 1.
            progressBar1.Value = Math.Min(e.ProgressPercentage, progressBar1.Maximum);
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // Restored before the restart check; Start sets this screen's value again if a new
            // build follows.
            SkdBuilder.PrintSettings.UnDisplayHelpers = org_hide_hlp;
            comboView.Enabled = true;
            // The restart is handled before the error and cancel checks, so a build cancelled for
            // a view change shows no message.
            if (m_restart) {
                m_restart = false;
                Start();
                return;
            }
            // Error and Cancelled are checked before reading e.Result, which throws when the work
            // failed or was cancelled.
            if (e.Error != null) {
                MessageBox.Show("ファイルの生成に失敗しました\r\n" + e.Error.Message, "エラー");
                return;
            }
            if (e.Cancelled) {
                return;
            }
            progressBar1.Value = progressBar1.Maximum;
            webBrowser1.Navigate((string)e.Result);
            btnPrint.Enabled = true;
        }

        #endregion

        #region ボタン

        private void comboView_SelectedIndexChanged(object sender, EventArgs e) {
            // SelectedIndex is -1 while the list is being cleared.
            if (m_isBusyCombo || m_builder == null || comboView.SelectedIndex == -1) {
                return;
            }
            // The same builder is reused with the new view type, then rebuilt.
            m_builder.SetViewType(comboView.SelectedIndex);
            Start();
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

        private void PrtSchedule_KeyDown(object sender, KeyEventArgs e) {
            // KeyPreview lets the form see F2 first; it prints only after a build has finished and
            // enabled the preview button.
            if (e.KeyCode == Keys.F2 && btnPrint.Enabled) {
                webBrowser1.Print();
            } else if (e.KeyCode == Keys.Escape) {
                Close();
            }
        }

        private void PrtSchedule_FormClosing(object sender, FormClosingEventArgs e) {
            if (backgroundWorker1.IsBusy) {
                // Clearing the flag stops RunWorkerCompleted from starting a new build on a
                // closing form.
                m_restart = false;
                backgroundWorker1.CancelAsync();
            }
            SkdBuilder.PrintSettings.UnDisplayHelpers = org_hide_hlp;
        }

        #endregion
    }
}
