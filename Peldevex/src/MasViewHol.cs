/*
 * Edits the holiday master. On load it fetches the stored holidays, keeps them in preHolidays as
 * the baseline, and shows them both in the calendar control and in a list of the dates for the
 * period being viewed. The user can toggle dates on the calendar, rename a holiday in the list, or
 * import an iCalendar URL on a background worker. Save passes all calendar data and the baseline
 * to SmartSave, then reloads the baseline.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using System.Xml.Serialization;
using System.Linq;
using SynoTec;
using SynoTec.Util;

namespace Peldevex
{
	public partial class MasViewHol : UserControl
	{
		#region コンストラクタ

		public MasViewHol()
		{
			InitializeComponent();
		}

		#endregion

		#region フィールド

		/// <summary>
		/// Stays null in design mode, because Load returns before creating it.
		/// </summary>
		private ListViewItemComparer listViewItemSorter = null;
		
		/// <summary>初期値を保持するバッファ</summary>
		private CalendarDayBox[] preHolidays;

		#endregion

		#region ハンドラー

		/// <summary>ロードイベントを受けて</summary>
		private void MasViewHol_Load(object sender, EventArgs e)
		{
			// In the designer, skip the data service and the sorter setup.
			if (DesignMode) return;
			listViewItemSorter = new ListViewItemComparer();
			// Column 0 (the name) is compared as text, and column 1 (the ymd value) as an integer,
			// so dates sort by number.
			listViewItemSorter.ColumnModes = new ListViewItemComparer.ComparerMode[] { ListViewItemComparer.ComparerMode.String, ListViewItemComparer.ComparerMode.Integer };
			listViewHoliday.ListViewItemSorter = listViewItemSorter;
			
			// Kept unchanged until a save, so SmartSave can be given the state that was loaded.
			preHolidays = CalendarService.InitializeCalendarData();
			checkBoxCalendar1.AddRange(preHolidays);
			RefreshViewHoliday(checkBoxCalendar1.GetViewData());
		}

		private void RefreshViewHoliday(CalendarDayBox[] boxes)
		{
			// Rebuilds the whole list. Subitem 1 holds the ymd text, which the edit handler parses
			// and the calendar handler matches on.
			var items = new System.Collections.Generic.List<ListViewItem>(boxes.Length);
			foreach (var holiday in boxes)
			{
				items.Add(new ListViewItem(new string[] { holiday.summary, holiday.ymd.ToString() }));
			}
			listViewHoliday.Items.Clear();
			listViewHoliday.Items.AddRange(items.ToArray());
		}

		private void btniCalUrl_Click(object sender, EventArgs e)
		{
			// The check is case-sensitive; a URL without the ".ics" ending is ignored silently.
			if (!txtiCalUrl.Text.EndsWith(".ics")) return;
			btniCalUrl.Enabled = false;

			// The URL is read here on the UI thread, so the worker never touches the text box.
			string iCalUrl = txtiCalUrl.Text;
			BackgroundWorker iCalWorker = new BackgroundWorker();
			iCalWorker.DoWork += (s, ev) =>
			{
				// iCalendar取得ワーカースレッド
				var events = CheckBoxCalendarUtil.GetEventsFromIcs(iCalUrl);
				// The control belongs to the UI thread, so the add is marshalled there with
				// Invoke.
				checkBoxCalendar1.Invoke((MethodInvoker)(() => checkBoxCalendar1.AddRange(events)));
			};

			iCalWorker.RunWorkerCompleted += (s, ev) =>
			{
				// iCalendar取得完了時に呼ばれる
				// 例外時処理。例外なら例外メッセージを表示する
				if (ev.Error != null)
				{
					MessageBox.Show(ev.Error.Message, "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				else
				{
					RefreshViewHoliday(checkBoxCalendar1.GetViewData());
					btnHolidaySave.Enabled = true;
				}
				// The fetch button is re-enabled whether the fetch failed or succeeded.
				btniCalUrl.Enabled = true;
			};
			iCalWorker.RunWorkerAsync();
		}

		/// <summary>Saveボタンを押されたら</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHolidaySave_Click(object sender, EventArgs e)
		{
			btnHolidaySave.Enabled = false;
			CalendarService.SmartSave(checkBoxCalendar1.GetAllData(), preHolidays);
			
			// 保存後の状態を初期値として取り直す
			preHolidays = SynoTec.Util.CalendarService.InitializeCalendarData();
		}

		/// <summary>前へボタンを押されたら</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHolidayPrev_Click(object sender, EventArgs e)
		{
			checkBoxCalendar1.SetViewPrev();
			RefreshViewHoliday(checkBoxCalendar1.GetViewData());
		}

		/// <summary>次へボタンを押されたら</summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnHolidayNext_Click(object sender, EventArgs e)
		{
			checkBoxCalendar1.SetViewNext();
			RefreshViewHoliday(checkBoxCalendar1.GetViewData());
		}

		/// <summary>リストビューのカラムをクリックされたら</summary>
		private void listViewHoliday_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			// The column index selects which comparer mode applies.
			listViewItemSorter.Column = e.Column;
			listViewHoliday.Sort();
		}

		/// <summary>リストビューのラベルが編集されたら</summary>
		private void listViewHoliday_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			// Label is null when the edit is cancelled. The edited text becomes the summary for
			// the row's ymd, and int.Parse throws if subitem 1 is not an integer.
			if (e.Label != null)
			{
				var HolBox = new CalendarDayBox
				{
					ymd = int.Parse(listViewHoliday.Items[e.Item].SubItems[1].Text),
					summary = e.Label
				};
				checkBoxCalendar1.Add(HolBox);
				btnHolidaySave.Enabled = true;
			}
		}

		/// <summary>リストビューでキー押下されたら</summary>
		private void listViewHoliday_KeyUp(object sender, KeyEventArgs e)
		{
			ListView listView = (ListView)sender;
			if (e.KeyCode == Keys.F2 && listView.FocusedItem != null && listView.LabelEdit)
			{
				listView.FocusedItem.BeginEdit();
			}
		}

		/// <summary>カレンダーの日付がクリックされたら</summary>
		private void checkBoxCalendar1_CheckBoxCalendarItemMouseDown(object sender, CheckBoxCalendarItemMouseDownEventArgs e)
		{
			var item = new ListViewItem(new string[] { e.CheckBoxCalendarItem.Text, e.CheckBoxCalendarItem.Ymd.ToString() });
			// A checked date adds a row. An unchecked date removes the first row with the same ymd
			// text. Either way, saving becomes possible.
			if (e.CheckBoxCalendarItem.Clicked)
			{
				listViewHoliday.Items.Add(item);
			}
			else
			{
				var remove_item = listViewHoliday.Items
					.Cast<ListViewItem>()
					.Where(v => { return v.SubItems[1].Text == item.SubItems[1].Text; })
					.FirstOrDefault();
				if (remove_item != null)
					listViewHoliday.Items.Remove(remove_item);
			}
			btnHolidaySave.Enabled = true;
		}

		#endregion
	}
}
