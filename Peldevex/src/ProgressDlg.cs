/*
 * Shows the progress of a BackgroundWorker owned by the caller and keeps the owner window disabled
 * while the dialog is visible. Progress values are read as item counts against _totalNumber. A
 * user close, from the title bar or the Cancel button, requests cancellation and hides the dialog.
 * VisibleChanged resets the labels and the button, so one instance can be shown again.
 */
using System;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;

namespace Peldevex
{
    /// <summary>
    /// プログレスダイアログ
    /// </summary>
    public partial class ProgressDlg : Form
    {
        /// <summary>
        /// With the default of 100, a report of 40 shows "40 / 100 (40%)".
        /// </summary>
        private int _totalNumber = 100;
        public ProgressDlg(System.ComponentModel.BackgroundWorker bw)
        {
            InitializeComponent();
            PeldevexForm.InitPeldevexDlg(this);

            _bw = bw;
            _bw.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(_bw_ProgressChanged);
            _bw.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_bw_RunWorkerCompleted);
        }

        /// <summary>
        /// プログレス発生時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _bw_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // ProgressPercentage is taken as the number of items done, not as a percent. 25 of 200
            // shows "25 / 200 (12%)", because the int cast truncates 12.5.
            labelStatus.Text = string.Format("{0} / {1} ({2}%)",
                    e.ProgressPercentage,
                    _totalNumber,
                    (int)((double)e.ProgressPercentage / (double)_totalNumber * 100));
            labelStatus.Update();
        }

        /// <summary>
        /// BG Worker実行完了時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _bw_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The dialog is not closed here; it shows the wait label and disables Cancel, leaving
            // hiding or closing to the caller.
            labelWait.Visible = true;
            labelWait.Update();

            btnCancel.Enabled = false;
        }

        /// <summary>
        /// 処理数を指定する
        /// </summary>
        /// <param name="totalNumber"></param>
        public void SetTotalNumber(int totalNumber)
        {
            _totalNumber = totalNumber;
        }

        /// <summary>
        /// フォーカスを取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressDlg_Activated(object sender, EventArgs e)
        {
            // Owner must be set before the dialog is shown, because these handlers use it
            // directly.
            Owner.Enabled = false;
        }

        /// <summary>
        /// フォーカスを失う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressDlg_Deactivate(object sender, EventArgs e)
        {
            Owner.Enabled = true;
        }

        /// <summary>
        /// 可視性の変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressDlg_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                Owner.Enabled = false;
                labelWait.Visible = false;
                btnCancel.Enabled = true;
            }
            else
            {
                Owner.Enabled = true;
            }
        }

        /// <summary>
        /// 確認、破棄前
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProgressDlg_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only user closes are turned into a hide; closes for any other reason go through
            // normally.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                // CancelAsync requires WorkerSupportsCancellation on the worker. The work itself
                // must check CancellationPending in order to stop.
                if (_bw.IsBusy)
                {
                    _bw.CancelAsync();
                }
                this.Hide();
            }
        }

        /// <summary>
        /// キャンセルボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing as a user close, so the button cancels the worker and hides
            // the dialog.
            this.Close();
        }
    }
}
