/*
 * Lets the user pick a day (today plus up to 13 days), a target level and filters, lists the
 * helpers with something to send for that day, and passes the checked helpers, the chosen template
 * text and the loaded mail settings to MailProg. The shared _isBusy flag keeps programmatic check
 * changes from being treated as user edits. Without it, they would switch the target to custom or
 * start a nested list rebuild.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Collections.Generic;

using SynoTec;
using SynoTec.Util;
using SynoTec.View;
using SynoTec.Model.Schedule;

namespace Peldevex
{
	public partial class MailDlg : Form
	{
		/// <summary>
		/// The first column holds only the checkbox and is left unsorted. The other four columns
		/// are compared as strings.
		/// </summary>
		ListViewItemComparer _listViewItemSorter;
		SynoTec.MailSettings _cfg;

		bool _isBusy = false;

		public MailDlg()
		{
			InitializeComponent();

			this.InitPeldevexForm();
			_listViewItemSorter = new ListViewItemComparer();
			_listViewItemSorter.ColumnModes = new ListViewItemComparer.ComparerMode[]
				{
					ListViewItemComparer.ComparerMode.None
					, ListViewItemComparer.ComparerMode.String
					, ListViewItemComparer.ComparerMode.String
					, ListViewItemComparer.ComparerMode.String
					, ListViewItemComparer.ComparerMode.String
				};

			listView1.ListViewItemSorter = _listViewItemSorter;

			DbSerializer xml = new DbSerializer(typeof(MailSettings));
			_cfg = xml.Deserialize() as MailSettings;
			if (!_cfg.IsValid())
			{
				btnMailSend.Enabled = false;
			}
		}

		private void MailDlg_Load(object sender, EventArgs e)
		{
			InitTextSelect();
			TextInsertPos.SelectedIndex = 0;

			DateTime dt = DateTime.Today;
			for (int i = 0; i < 14; i++)
			{
				// Format "d" gives the DayOfWeek number, 0 for Sunday through 6. It indexes the
				// seven-character string, so Wednesday (3) takes its fourth character.
				MailSendDate.Items.Add(string.Format("{0}月{1}日({2})", dt.Month, dt.Day, "日月火水木金土".Substring(int.Parse(dt.DayOfWeek.ToString("d")), 1)));
				dt = dt.AddDays(1);
			}
			// Setting the index raises MailSendDate_SelectedIndexChanged, which fills the list for
			// today. Setting MailSendTgt below then re-checks those items by level.
			MailSendDate.SelectedIndex = 0;

			if (_cfg == null)
			{
				return;
			}

			MailSendTgt.SelectedIndex = _cfg.TargetLevel;
			chkRiyFreeMemo.Checked = _cfg.ShowRiyFreeMemo;

		}

		private void InitListView()
		{
			// Returns without rebuilding while another handler has _isBusy set. The flag also
			// stays set during the rebuild, so setting li.Checked does not mark the target as
			// custom.
			if (_isBusy) return;
			_isBusy = true;

			DateTime dt = DateTime.Today.AddDays(MailSendDate.SelectedIndex);
			// Packs the date as yyyymmdd, so month 3, day 7 ends in 0307. The memo lookup instead
			// takes yyyymm and the day separately.
			int vday = dt.Year * 10000 + dt.Month * 100 + dt.Day;

			SynoTec.Model.User.Helper[] helpers = MailUtil.GetHelpers();
			RiyouEvent[] evs = SynoTec.Util.RiyouEventProvider.GetDayRiyouEventsA(vday);
			int[] upd = MailUtil.GetScdUpdateHlps(vday);
			FreeMemo[] memos = MailUtil.GetFreeMemos('h', dt.Year * 100 + dt.Month, dt.Day);

			// Target index 0, 1 or 2 gives thresholds 0, 16 or 32. Helpers whose level exceeds the
			// threshold are pre-checked. If only-updated is on, a helper must also have an update.
			int level = MailSendTgt.SelectedIndex * 16;
			bool onlyupdate = chkOnlyScdUpdHlp.Checked;

			var ownerhlps = PeldevexRoleManager.GetOwnerHelpers();

			listView1.BeginUpdate();
			listView1.Items.Clear();

			foreach (var hlp in helpers)
			{
				// When LoginHelper.grp is set, only helpers returned by GetOwnerHelpers are
				// listed.
				if (LoginHelper.grp != null && !ownerhlps.Any(n => n == hlp.id))
				{
					continue;
				}

				// BinarySearch relies on upd being sorted ascending.
				bool hasUpdHlp = Array.BinarySearch(upd, hlp.id) >= 0;
				ListViewItem li = new ListViewItem(new string[] { "", hlp.GetName(), hlp.GetRoleName(), hlp.mail != "" ? hlp.mail : "×", hasUpdHlp ? "○" : "×" }) { Tag = hlp };
				if (hlp.level > level)
				{
					if (onlyupdate & hasUpdHlp || !onlyupdate)
					{
						li.Checked = true;
					}
				}

				//メール、スケジュール、自由メモいずれかの条件がある場合のみ一覧に表示
				bool emaiSvcSetFlag = evs.Where(a => PeldevexCache.GetRiyouByID(a.riy).mailflag).SelectMany(a => a.attend, (a, b) => new { a, b }).Where(a => a.b.hlp == hlp.id).Select(a => a.a).Any();
				// A helper is listed only if they have a schedule update, a free memo that day, or
				// attend an event whose user has mailflag set.
				if (hasUpdHlp || memos.Where(n => n.hrid == hlp.id).Any() || emaiSvcSetFlag)
				{
					listView1.Items.Add(li);
				}
			}
			listView1.EndUpdate();
			_isBusy = false;
		}

		private void InitTextSelect()
		{
			List<MailTeikei> ids = new List<MailTeikei>(MailTeikei.GetIds());
			ids.Insert(0, new MailTeikei() { name = "定型文なし", text = "" });

			TextSelect.DisplayMember = "name";
			TextSelect.ValueMember = "text";
			TextSelect.DataSource = ids;
			TextSelect.SelectedIndex = 0;
		}

		private void TextSelect_SelectedIndexChanged(object sender, EventArgs e)
		{
			MailTeikei li = TextSelect.SelectedItem as MailTeikei;
			this.MailText.Text = li.text;
		}

		private void btnTeikei_Click(object sender, EventArgs e)
		{
			using (var dlg = new MailTxt())
			{
				dlg.ShowDialog(this);
			}
			var oldtext = MailText.Text;
			var oldname = TextSelect.Text;
			var oldindex = TextSelect.SelectedIndex;
			// InitTextSelect resets the index to 0, which overwrites MailText through
			// TextSelect_SelectedIndexChanged. That is why the old text, name and index are
			// captured first.
			this.InitTextSelect();
			if (oldindex != -1)
			{
				if (oldindex == 0)
				{
					//定型文なしの時は、テキスト内容をそのまま戻す
					MailText.Text = oldtext;
				}
				else if (oldindex < TextSelect.Items.Count
							&& ((MailTeikei)TextSelect.Items[oldindex]).name == oldname)
				{
					//名前が変更されてないのであれば、コンボボックスのインデックスを復帰させる
					TextSelect.SelectedIndex = oldindex;
				}
			}
		}

		private void MailSendDate_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.InitListView();
		}

		private void chkOnlyScdUpdHlp_CheckedChanged(object sender, EventArgs e)
		{
			this.InitListView();
		}

		private void MailSendTgt_SelectedIndexChanged(object sender, EventArgs e)
		{
			int level = MailSendTgt.SelectedIndex;
			if (level == -1) return;

			_isBusy = true;

			foreach (ListViewItem li in listView1.Items)
			{
				SynoTec.Model.User.Helper hlp = (SynoTec.Model.User.Helper)li.Tag;
				// Uses the same threshold as InitListView. Clearing the checkbox below raises
				// InitListView, which returns at once because _isBusy is still set, so the list
				// keeps these checks.
				li.Checked = hlp.level > level * 16;
			}
			if (chkOnlyScdUpdHlp.Checked)
			{
				chkOnlyScdUpdHlp.Checked = false;
			}

			_isBusy = false;
		}

		#region ListViewのソートイベント
		private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			_listViewItemSorter.Column = e.Column;
			listView1.Sort();
		}
		#endregion

		private void listView1_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			// ItemCheck fires before the change, so restoring CurrentValue cancels it.
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift
				|| (Control.ModifierKeys & Keys.Control) == Keys.Control)
			{
				//Shift／Ctrlキー押しながらチェック変更を禁止
				e.NewValue = e.CurrentValue;
			}
		}

		private void listView1_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			//イベント抑止
			if (_isBusy) return;

			//送信対象者の設定をカスタムに変更
			MailSendTgt.SelectedIndex = -1;
			// After the index is cleared, the combo box shows this text in place of an item.
			MailSendTgt.Text = "カスタム";

			//スケジュールに更新があったヘルパーのみの設定を解除
			if (chkOnlyScdUpdHlp.Checked)
			{
				// Keeps InitListView from rebuilding the list and discarding the user's manual
				// checks.
				_isBusy = true;
				chkOnlyScdUpdHlp.Checked = false;
				_isBusy = false;
			}
		}

		private void btnMailSend_Click(object sender, EventArgs e)
		{
			if (listView1.CheckedItems.Count == 0)
			{
				MessageBox.Show("メール送信するスケジュールはありません", "かいすけ");
				return;
			}

			// 挿入テキストの格納とコンフィグデータの生成
			var txt = MailText.Text;

			// Both are cleared so the text lands only at the chosen position. Any index other than
			// 0, including -1, puts it at the bottom.
			_cfg.SvcSetTop = "";
			_cfg.SvcSetBottom = "";
			if (TextInsertPos.SelectedIndex == 0)
			{
				_cfg.SvcSetTop = txt;
			}
			else
			{
				_cfg.SvcSetBottom = txt;
			}

			if (PeldevexUtil.IsFreeMode())
			{
				// In free mode a fixed footer is appended after any bottom text.
				_cfg.SvcSetBottom += "\n\nかいすけフリー版\nhttp://www.schedule-app.example/";
			}

			// Stores -1 when the target is custom. MailDlg_Load passes that value back to
			// SelectedIndex, and MailSendTgt_SelectedIndexChanged ignores it.
			_cfg.TargetLevel = MailSendTgt.SelectedIndex;
			_cfg.ShowRiyFreeMemo = chkRiyFreeMemo.Checked;

			var hlps = listView1.CheckedItems.OfType<ListViewItem>().Select(n => (SynoTec.Model.User.Helper)n.Tag).ToArray();

			using (var dlg = new MailProg(_cfg, DateTime.Today.AddDays(MailSendDate.SelectedIndex), hlps, chkOnlyScdUpdHlp.Checked))
			{
				dlg.ShowDialog(this);
			}
		}
	}
}
