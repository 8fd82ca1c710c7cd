/*
 * Shows the progress of sending schedule mails for one date. When the form is shown, a
 * BackgroundWorker builds the recipient list with MailUtil.MakeScdMail and sends it to the UI
 * thread as a progress report of -1. It then sends through MailUtil.SendScdMail, which is given
 * the worker so it can report each recipient. The progress handler fills the list from the -1
 * report and updates rows on the later reports. The completion handler sets the final status and
 * writes a history log entry. While the worker runs, the form cannot be closed and the button
 * requests cancellation instead.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Services;
using SynoTec.View;

namespace Peldevex
{
	/// <summary>
	/// スケジュールメールの送信経過
	/// </summary>
	public partial class MailProg : Form
	{
		private MailSettings _cfg;
		private DateTime _date;
		private Helper[] _hlps;
		private bool _onlyUpdated;
		/// <summary>
		/// Stays null until the -1 report arrives, so the completion handler checks it for null.
		/// </summary>
		private SendHelper[] _sends;
		/// <summary>
		/// Counts the post-send reports and drives the progress bar and the "n/total" label.
		/// </summary>
		private int _done;

		public MailProg(MailSettings cfg, DateTime date, Helper[] hlps, bool onlyUpdated)
		{
			InitializeComponent();
			PeldevexForm.InitPeldevexForm(this);

			_cfg = cfg;
			_date = date;
			_hlps = hlps;
			_onlyUpdated = onlyUpdated;
			this.Text = string.Format("スケジュールメール送信 {0}月{1}日", date.Month, date.Day);
		}

		private void MailProg_Shown(object sender, EventArgs e)
		{
			labelState.Text = "メールを作成しています...";
			// 本文の作成と送信はどちらもDBとサーバーを使うのでバックグラウンドで行う
			backgroundWorker1.RunWorkerAsync();
		}

		private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			var sends = MailUtil.MakeScdMail(_cfg, _date, _hlps, _onlyUpdated);
			// 進捗 -1 で送信先の一覧を渡す
			backgroundWorker1.ReportProgress(-1, sends);
			MailUtil.SendScdMail(_cfg, _date, sends, backgroundWorker1);
			// A pending cancel is turned into e.Cancel here, so RunWorkerCompleted sees Cancelled
			// instead of a normal finish. An exception thrown above reaches it as e.Error instead.
			if (backgroundWorker1.CancellationPending)
			{
				e.Cancel = true;
			}
		}

		private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			if (e.ProgressPercentage == -1)
			{
				_sends = (SendHelper[])e.UserState;
				listView1.BeginUpdate();
				foreach (var sh in _sends)
				{
					// The row's Tag holds the SendHelper itself, so later reports can find the row
					// by reference. An empty address shows as "×".
					listView1.Items.Add(new ListViewItem(new string[] { sh.h.GetName(), sh.h.mail != "" ? sh.h.mail : "×", "待機" }) { Tag = sh });
				}
				listView1.EndUpdate();
				// Keeps Maximum at least 1, so with 0 recipients the bar gets Maximum 1 and Value
				// 0.
				progressBar1.Maximum = Math.Max(_sends.Length, 1);
				progressBar1.Value = 0;
				labelState.Text = string.Format("送信中 0/{0}", _sends.Length);
				return;
			}

			// SendScdMail は送信前に 0、送信後に 1 を報告する
			var send = (SendHelper)e.UserState;
			// Compares by reference against each row's Tag. If no row matches, li is null and only
			// the counters change.
			var li = listView1.Items.Cast<ListViewItem>().FirstOrDefault(n => n.Tag == send);
			if (e.ProgressPercentage == 0)
			{
				if (li != null)
				{
					li.SubItems[2].Text = "送信中";
					li.EnsureVisible();
				}
			}
			else
			{
				if (li != null)
				{
					li.SubItems[2].Text = send.sent ? "送信済" : "アドレスなし";
				}
				_done++;
				// Clamped because a Value above Maximum throws. For example, with 3 recipients a
				// 4th report still sets Value 3.
				progressBar1.Value = Math.Min(_done, progressBar1.Maximum);
				labelState.Text = string.Format("送信中 {0}/{1}", _done, _sends.Length);
			}
		}

		private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			btnCancel.Text = "閉じる";
			btnCancel.Enabled = true;
			// Counted from the sent flags, so it is also correct after an error or a cancel part
			// way through.
			int sent = _sends == null ? 0 : _sends.Count(n => n.sent);
			if (e.Error != null)
			{
				labelState.Text = "送信に失敗しました";
				MessageBox.Show("メール送信に失敗しました。\r\n" + e.Error.Message, "かいすけ");
			}
			else if (e.Cancelled)
			{
				labelState.Text = string.Format("中断しました（{0}件送信）", sent);
			}
			else if (_sends == null || _sends.Length == 0)
			{
				labelState.Text = "送信するスケジュールはありません";
			}
			else
			{
				labelState.Text = string.Format("送信しました（{0}件）", sent);
			}
			// Logs only when at least one mail went out, including after a cancel or an error.
			if (sent > 0)
			{
				HistoryLogSvc.HistoryLog(HistoryLogType.MailSend, string.Format("{0:yyyy/MM/dd} {1}件", _date, sent));
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			if (backgroundWorker1.IsBusy)
			{
				// Disabled until RunWorkerCompleted re-enables it as the close button, so cancel
				// cannot be requested twice.
				btnCancel.Enabled = false;
				labelState.Text = "中断しています...";
				backgroundWorker1.CancelAsync();
				return;
			}
			Close();
		}

		private void MailProg_FormClosing(object sender, FormClosingEventArgs e)
		{
			// 送信中は閉じない（中断ボタンで止める）
			if (backgroundWorker1.IsBusy)
			{
				e.Cancel = true;
			}
		}
	}
}
