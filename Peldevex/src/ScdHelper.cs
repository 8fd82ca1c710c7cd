/*
 * A monthly calendar window that shows visit schedules in one of three modes chosen by the Jump
 * combo: index 0 lists visits with no helper assigned, index 1 lists visits for a selected "other"
 * entry, and index 2 and above list one helper's visits from the helper group at Jump index minus
 * 2. Whichever view is active is rebuilt from RiyouEventProvider into peldevexCalendar. Each
 * calendar entry carries a comma key "sthm,edhm,ymd,id,riy,hlp,srv" that the click and menu
 * handlers parse later. Clicks open edit dialogs or context menus. Copy and paste go through the
 * shared ScdHlpClip state. A global ScdChangedEvent triggers a rebuild until the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Domain;
using SynoTec.Model;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
	public class ScdHelper : Form
	{
		private int m_year;

		private int m_month;

		/// <summary>
		/// Helper groups returned by InitHlpCombo; indexed as helper[Jump.SelectedIndex -
		/// 2][HlpList.SelectedIndex].
		/// </summary>
		private List<Helper>[] helper;

		private Riyou[] others;

		private CalendarSelectedItem selectedItem;

		/// <summary>
		/// Events loaded for the current view; SelectedInOther looks up the clicked schedule id
		/// here, so it must match what the calendar shows.
		/// </summary>
		private RiyouEvent[] riyouEvents;

		private PrtSchedule m_prtForm;

		private IContainer components;

		public PeldevexCalendar peldevexCalendar;

		private ComboBox Jump;

		private ComboBox HlpList;

		private Label SrvSum;

		private Button button1;

		private Button button2;

		private Button btnPrint;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem toolStripEdit;

		private ToolStripMenuItem toolStripCopy;

		private ToolStripSeparator toolStripSeparator1;

		private ToolStripMenuItem toolStripHlpDel;

		private ToolStripSeparator toolStripSeparator2;

		private ToolStripMenuItem toolStripHistory;

		private ToolStripMenuItem toolStripDayHistory;

		private ContextMenuStrip contextMenuStrip2;

		private ToolStripMenuItem toolStripPaste;

		private ToolStripSeparator toolStripSeparator3;

		private ToolStripMenuItem toolStripDayHistory2;

		/// <summary>
		/// Lock held by RefreshCalendarView while it detaches and reattaches the change handler.
		/// </summary>
		private object syncObject = new object();

		public ScdHelper(int y, int m)
		{
			InitializeComponent();
			PeldevexForm.InitPeldevexScd(this);
			m_year = y;
			m_month = m;
			toolStripSeparator1.Enabled = false;
			toolStripSeparator2.Enabled = false;
			toolStripSeparator3.Enabled = false;
			// The history items and their separators stay visible only when logging is enabled and
			// the user has both manage_helper_schedule and view_past_schedule.
			if (!PeldevexUtil.peldevex_config2.EnableLog || !PeldevexRoleManager.CurrentUserCan(KOps.manage_helper_schedule) || !PeldevexRoleManager.CurrentUserCan(KOps.view_past_schedule))
			{
				toolStripSeparator2.Visible = false;
				toolStripSeparator3.Visible = false;
				toolStripHistory.Visible = false;
				toolStripDayHistory.Visible = false;
				toolStripDayHistory2.Visible = false;
			}
			// Detached in ScdHelper_FormClosed; until then every schedule change anywhere rebuilds
			// this view.
			MainMenu.ScdChangedEvent += HandleScdChangedEvent;
		}

		/// <summary>
		/// Rebuilds the current view: mode 0 goes through Jump_SelectedIndexChanged, and all other
		/// modes reload the selected list entry through HlpList_SelectedIndexChanged.
		/// </summary>
		private void RefreshCalendarView()
		{
			lock (syncObject)
			{
				// The handler is detached during the rebuild, so a ScdChangedEvent raised
				// meanwhile does not start a nested refresh.
				MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
				if (Jump.SelectedIndex == 0)
				{
					Jump_SelectedIndexChanged(this, EventArgs.Empty);
				}
				else
				{
					HlpList_SelectedIndexChanged(this, EventArgs.Empty);
				}
				MainMenu.ScdChangedEvent += HandleScdChangedEvent;
			}
		}

		private void HandleScdChangedEvent(object sender, EventArgs e)
		{
			RefreshCalendarView();
		}

		private void ScdHelper_Load(object sender, EventArgs e)
		{
			peldevexCalendar.SetYM(m_year, m_month);
			peldevexCalendar.SetHoliday(CalendarService.GetHolidays());
			peldevexCalendar.SetSatSunBack(PeldevexUtil.peldevex_config2.SatSunBack);
			// The helper groups must be loaded before Jump is set, because setting
			// Jump.SelectedIndex fires Jump_SelectedIndexChanged and may read them.
			helper = PeldevexForm.InitHlpCombo(HlpList);
			others = RiyouEx.GetHelperOthers();
			// Sizes the calendar once, because the Resize event may not fire before the first
			// layout.
			ScdHelper_Resize(this, EventArgs.Empty);
			Jump.SelectedIndex = 0;
			// Owner-only users are fixed on their own helper entry by LoginHelper.id, and both
			// combos are disabled so they cannot switch.
			if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only))
			{
				PeldevexForm.SetJumpAndList(Jump, HlpList, helper, LoginHelper.id, 2, focus: false);
				Jump.Enabled = false;
				HlpList.Enabled = false;
			}
		}

		/// <summary>
		/// Reserves 30 px of width and three font heights plus 35 px of height. With a 12 px font
		/// and the 884x562 client area, the calendar becomes 854x491, and SrvSum sits 8 px below
		/// it.
		/// </summary>
		private void ScdHelper_Resize(object sender, EventArgs e)
		{
			Size clientSize = base.ClientSize;
			clientSize.Width -= 30;
			clientSize.Height -= base.Font.Height * 3 + 35;
			peldevexCalendar.Size = clientSize;
			SrvSum.Top = peldevexCalendar.Bottom + 8;
		}

		private void Jump_SelectedIndexChanged(object sender, EventArgs e)
		{
			switch (Jump.SelectedIndex)
			{
			case 0:
				InitViewNoHelper();
				break;
			case 1:
				InitViewOther();
				break;
			default:
				InitViewHelper();
				break;
			}
		}

		/// <summary>
		/// Unlike the other modes, this view needs no list selection; it loads every visit in the
		/// month that has no helper set.
		/// </summary>
		private void InitViewNoHelper()
		{
			HlpList.Items.Clear();
			HlpList.Text = "ﾍﾙﾊﾟ未設定の一覧";
			peldevexCalendar.InitData();
			// Year and month are packed as year*100+month; InitViewOther and InitViewHelper use
			// the same packing.
			int ym = m_year * 100 + m_month;
			riyouEvents = RiyouEventProvider.GetMthNotSetRiyouEvents(ym);
			RiyouEvent[] events = riyouEvents;
			foreach (RiyouEvent riyouEvent in events)
			{
				int id = riyouEvent.id;
				int ymd = riyouEvent.ymd;
				int riy = riyouEvent.riy;
				int sthm = riyouEvent.sthm;
				int edhm = riyouEvent.edhm;
				string srv = riyouEvent.srv;
				Service service = PeldevexCache.GetService(srv);
				// The helper field is 0 because no helper is involved; SelectedInNoHelper rebuilds
				// this exact string to find the entry again.
				string key = $"{sthm},{edhm},{ymd},{id},{riy},0,{srv}";
				string dispString = RiyouEventFormatter.ToScdHelperString(riyouEvent);
				// ymd % 100 is the day of the month, so a ymd ending in 07 goes into day 7.
				peldevexCalendar.AddDayData(ymd % 100, key, service.red, service.green, service.blue, dispString);
			}
			peldevexCalendar.Refresh();
			SrvSum.Text = "";
		}

		/// <summary>
		/// Selecting index 0 fires HlpList_SelectedIndexChanged, which loads the first entry's
		/// events. With an empty list, the calendar is cleared directly instead.
		/// </summary>
		private void InitViewOther()
		{
			HlpList.BeginUpdate();
			HlpList.Items.Clear();
			Riyou[] otherList = others;
			foreach (Riyou riyou in otherList)
			{
				HlpList.Items.Add(riyou.name1);
			}
			HlpList.EndUpdate();
			if (HlpList.Items.Count > 0)
			{
				HlpList.SelectedIndex = 0;
			}
			else
			{
				peldevexCalendar.InitData();
				peldevexCalendar.Refresh();
			}
			SrvSum.Text = "";
		}

		private void InitViewHelper()
		{
			// JumpHelperScd returns false when the chosen group has nothing to show, and then the
			// calendar and the totals are blanked.
			if (!PeldevexForm.JumpHelperScd(Jump, HlpList, helper, 2))
			{
				peldevexCalendar.InitData();
				peldevexCalendar.Refresh();
				SrvSum.Text = "";
			}
		}

		/// <summary>
		/// Ignored until both combos have a selection. Mode 0 falls into the helper branch here,
		/// but Jump_SelectedIndexChanged handles that mode and leaves HlpList empty.
		/// </summary>
		private void HlpList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (!(Jump.SelectedIndex == -1) && !(HlpList.SelectedIndex == -1))
			{
				peldevexCalendar.InitData();
				int ym = m_year * 100 + m_month;
				if (Jump.SelectedIndex == 1)
				{
					InitViewOther(ym);
				}
				else
				{
					InitViewHelper(ym);
				}
			}
		}

		private void InitViewOther(int ym)
		{
			// The list entry index maps directly onto the others array, because InitViewOther
			// filled HlpList from it in the same order.
			riyouEvents = RiyouEventProvider.GetMthRiyouEventsByR(ym, others[HlpList.SelectedIndex].id);
			RiyouEvent[] events = riyouEvents;
			foreach (RiyouEvent riyouEvent in events)
			{
				int id = riyouEvent.id;
				int ymd = riyouEvent.ymd;
				int riy = riyouEvent.riy;
				int sthm = riyouEvent.sthm;
				int edhm = riyouEvent.edhm;
				string srv = riyouEvent.srv;
				Service service = PeldevexCache.GetService(srv);
				string key = $"{sthm},{edhm},{ymd},{id},{riy},0,{srv}";
				string dispString = RiyouEventFormatter.ToScdHelperOtherString(riyouEvent);
				peldevexCalendar.AddDayData(ymd % 100, key, service.red, service.green, service.blue, dispString);
			}
			peldevexCalendar.Refresh();
		}

		/// <summary>
		/// Loads one helper's month and, for clients whose syukflag is set, sums minutes per
		/// service number into SrvSum.
		/// </summary>
		private void InitViewHelper(int ym)
		{
			int[] minutes = new int[PeldevexCache.GetSrvNum()];
			int total = 0;
			int hlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
			riyouEvents = RiyouEventProvider.GetMthRiyouEventsByH(ym, hlp);
			RiyouEvent[] events = riyouEvents;
			foreach (RiyouEvent riyouEvent in events)
			{
				int id = riyouEvent.id;
				int ymd = riyouEvent.ymd;
				int riy = riyouEvent.riy;
				int sthm = riyouEvent.sthm;
				int edhm = riyouEvent.edhm;
				string srv = riyouEvent.srv;
				Riyou riyouByID = PeldevexCache.GetRiyouByID(riy);
				Service service = PeldevexCache.GetService(srv);
				// Carries the real helper id in field 5, which the menu handlers read back as
				// keyHlp and ScdHlpClip.hlp.
				string key = $"{sthm},{edhm},{ymd},{id},{riy},{hlp},{srv}";
				string dispString = RiyouEventFormatter.ToScdHelperString(riyouEvent);
				peldevexCalendar.AddDayData(ymd % 100, key, service.red, service.green, service.blue, dispString);
				if (riyouByID.syukflag)
				{
					// Times are hhmm integers converted to minutes. For example, sthm 930 and edhm
					// 1115 give (11*60+15) - (9*60+30) = 675 - 570 = 105 minutes.
					minutes[service.no] += edhm / 100 * 60 + edhm % 100 - (sthm / 100 * 60 + sthm % 100);
				}
			}
			SynoTec.Model.Schedule.FreeMemo[] freeMemos = RiyouEventProvider.GetFreeMemos('h', hlp, ym);
			foreach (SynoTec.Model.Schedule.FreeMemo freeMemo in freeMemos)
			{
				int ymc = freeMemo.ymc;
				string memo = freeMemo.memo;
				// Free memos go in by cell rather than by day, under the fixed key "9999" that
				// SelectedInHelper checks for.
				peldevexCalendar.AddCelData(ymc % 100, "9999", 0, 0, 0, memo);
			}
			peldevexCalendar.Refresh();
			SrvSum.Text = "";
			for (int k = 0; k < minutes.Length; k++)
			{
				if (minutes[k] != 0)
				{
					// Shows each nonzero service total as h:mm. For example, 105 minutes prints as
					// 1:45 because of the two-digit format on the remainder.
					SrvSum.Text += $"{PeldevexCache.GetServiceByNo(k).txtS}　{minutes[k] / 60}:{minutes[k] % 60:00}　";
					total += minutes[k];
				}
			}
			if (total > 0)
			{
				SrvSum.Text += $"トータル　{total / 60}:{total % 60:00}";
			}
		}

		/// <summary>
		/// Stores the clicked item in selectedItem before dispatching, because the context-menu
		/// handlers run later and read the key and day from it.
		/// </summary>
		private void peldevexCalendar_ItenSelected(object sender, CalendarSelectedItem itm)
		{
			HlpList.Select();
			if (Jump.SelectedIndex != -1)
			{
				selectedItem = itm;
				switch (Jump.SelectedIndex)
				{
				case 0:
					SelectedInNoHelper(itm);
					break;
				case 1:
					if (HlpList.SelectedIndex != -1)
					{
						SelectedInOther(itm);
					}
					break;
				default:
					if (HlpList.SelectedIndex != -1)
					{
						SelectedInHelper(itm);
					}
					break;
				}
			}
		}

		private void SelectedInNoHelper(CalendarSelectedItem itm)
		{
			if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper))
			{
				return;
			}
			// A day of -1 means the click was not on a day entry; this mode does nothing then.
			if (itm.day == -1)
			{
				return;
			}
			else if (itm.key != "")
			{
				string[] fields = itm.key.Split(',');
				int keySthm = int.Parse(fields[0]);
				int keyEdhm = int.Parse(fields[1]);
				int keyYmd = int.Parse(fields[2]);
				int scd = int.Parse(fields[3]);
				int keyRiy = int.Parse(fields[4]);
				// A right-click opens the visit editor directly and refreshes unless the dialog
				// ends as Invalid.
				if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
				{
					using (ScInputRiyA scInputRiyA = new ScInputRiyA(scd))
					{
						scInputRiyA.ShowDialog();
						if (scInputRiyA.EndCode == FormResult.Invalid)
						{
							return;
						}
						RefreshCalendarView();
						return;
					}
				}
				ScInputDok scInputDok = new ScInputDok(scd);
				scInputDok.ShowDialog();
				if (scInputDok.EndCode == FormResult.DataMod)
				{
					// On DataMod, only the clicked entry is removed, without reloading the month.
					peldevexCalendar.RemoveData(itm.cel, itm.idx);
				}
				scInputDok.Dispose();
			}
			else
			{
				// A click on an empty area of a day opens a chooser, but only if that cell has
				// entries.
				if (peldevexCalendar.GetCelDataNum(itm.cel) <= 0)
				{
					return;
				}
				ScSelectNoHlp scSelectNoHlp = new ScSelectNoHlp(m_year, m_month, itm.day);
				scSelectNoHlp.ShowDialog();
				if (scSelectNoHlp.SelectedScdID > 0)
				{
					RiyouEventEx riyouEventEx = new RiyouEventEx(scSelectNoHlp.SelectedScdID);
					int sthm = riyouEventEx.RiyouEvent.sthm;
					int edhm = riyouEventEx.RiyouEvent.edhm;
					int ymd = riyouEventEx.RiyouEvent.ymd;
					int riy = riyouEventEx.RiyouEvent.riy;
					string srv = riyouEventEx.RiyouEvent.srv;
					ScInputDok scInputDok = new ScInputDok(scSelectNoHlp.SelectedScdID);
					scInputDok.ShowDialog();
					if (scInputDok.EndCode == FormResult.DataMod)
					{
						// Rebuilds the same key format that InitViewNoHelper used, to find the
						// chosen visit's position in the cell; -1 means it is not shown.
						string key = $"{sthm},{edhm},{ymd},{scSelectNoHlp.SelectedScdID},{riy},0,{srv}";
						int celIdx = peldevexCalendar.GetCelIdx(itm.cel, key);
						if (celIdx != -1)
						{
							peldevexCalendar.RemoveData(itm.cel, celIdx);
						}
					}
					scInputDok.Dispose();
				}
				scSelectNoHlp.Dispose();
			}
		}

		private void SelectedInOther(CalendarSelectedItem itm)
		{
			if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_other))
			{
				return;
			}
			if (itm.day == -1)
			{
				return;
			}
			else if (itm.key != "")
			{
				string[] fields = itm.key.Split(',');
				int scd = int.Parse(fields[3]);
				// First() throws if the id is not in riyouEvents, so riyouEvents must match what
				// the calendar is showing.
				RiyouEvent riyouEvent = riyouEvents.Where((RiyouEvent n) => n.id == scd).First();
				if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
				{
					// In this mode the context menu offers only Copy.
					toolStripCopy.Enabled = true;
					toolStripEdit.Enabled = false;
					toolStripHlpDel.Enabled = false;
					contextMenuStrip1.Show(Cursor.Position);
				}
				else
				{
					SpScdRegs spScdRegs = new SpScdRegs(riyouEvent.ymd, scd);
					spScdRegs.ShowDialog();
					if (spScdRegs.EndCode != 0)
					{
						RefreshCalendarView();
					}
					spScdRegs.Dispose();
				}
			}
			else if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
			{
				// Paste is allowed only when the clip was copied from this same "other" entry:
				// clip jump 1 and the same list index.
				toolStripPaste.Enabled = (ScdHlpClip.riy != 0 && ScdHlpClip.jump == 1 && ScdHlpClip.list == HlpList.SelectedIndex);
				contextMenuStrip2.Show(Cursor.Position);
			}
			else
			{
				// The date is packed as year*10000+month*100+day.
				ScSelectOth scSelectOth = new ScSelectOth(m_year * 10000 + m_month * 100 + itm.day, others[HlpList.SelectedIndex].id);
				scSelectOth.ShowDialog();
				if (scSelectOth.EndCode == FormResult.DataMod)
				{
					RefreshCalendarView();
				}
				scSelectOth.Dispose();
			}
		}

		/// <summary>
		/// Users with manage_schedule_owner_only may act only on their own schedule. Users with manage_schedule_read_only may not
		/// act on any helper's schedule.
		/// </summary>
		private void SelectedInHelper(CalendarSelectedItem itm)
		{
			int hlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
			int ymd = m_year * 10000 + m_month * 100 + itm.day;
			// ymc uses the cell index instead of the day and is the key for free memos; ymd is for
			// the clicked day.
			int ymc = m_year * 10000 + m_month * 100 + itm.cel;
			if ((PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only) && LoginHelper.id != hlp) || PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only))
			{
				return;
			}
			if (itm.day == -1)
			{
				// Clicking a cell outside any day entry opens that cell's free memo.
				if (itm.cel != -1)
				{
					FreeMemoDlg freeMemo = new FreeMemoDlg('h', hlp, ymc, 0);
					if (freeMemo.ShowDialog() == DialogResult.OK)
					{
						RefreshCalendarView();
					}
					freeMemo.Dispose();
				}
			}
			else if (itm.key != "")
			{
				if (itm.key == "9999")
				{
					FreeMemoDlg freeMemo2 = new FreeMemoDlg('h', hlp, ymc, 0);
					if (freeMemo2.ShowDialog() == DialogResult.OK)
					{
						RefreshCalendarView();
					}
					freeMemo2.Dispose();
					return;
				}
				string[] fields = itm.key.Split(',');
				int.Parse(fields[0]);
				int.Parse(fields[1]);
				int scdYmd = int.Parse(fields[2]);
				int scd = int.Parse(fields[3]);
				int riy = int.Parse(fields[4]);
				int keyHlp = int.Parse(fields[5]);
				// A right-click only sets the enable state of the menu items; the chosen item then
				// runs on the stored selectedItem.
				if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
				{
					// Without manage_copy_schedule, Copy is allowed only for clients where IsSpScd() is true,
					// and unassign is disabled.
					if (!PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_schedule))
					{
						toolStripCopy.Enabled = PeldevexCache.GetRiyouByID(riy).IsSpScd();
						toolStripHlpDel.Enabled = false;
					}
					else
					{
						toolStripHlpDel.Enabled = true;
						toolStripEdit.Enabled = true;
					}
					contextMenuStrip1.Show(Cursor.Position);
					return;
				}
				// Clients where IsSpScd() is true use the SpScdReg dialog, keyed by the key's date
				// and helper, instead of ScInputHlp.
				if (PeldevexCache.GetRiyouByID(riy).IsSpScd())
				{
					using (SpScdReg spScdReg = new SpScdReg(scdYmd, keyHlp, scd))
					{
						spScdReg.ShowDialog();
						if (spScdReg.EndCode != 0)
						{
							RefreshCalendarView();
						}
						return;
					}
				}
				// A middle-click goes straight to the same edit path as the Edit menu item.
				if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
				{
					toolStripEdit_Click(this, EventArgs.Empty);
					return;
				}
				ScInputHlp scInputHlp = new ScInputHlp(scd, keyHlp);
				scInputHlp.ShowDialog();
				if (scInputHlp.EndCode != 0)
				{
					RefreshCalendarView();
				}
				scInputHlp.Dispose();
			}
			else if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
			{
				// Paste is enabled for a copied IsSpScd client on any helper, or for any other
				// client only when the clip came from this same helper.
				toolStripPaste.Enabled = (ScdHlpClip.riy != 0 && (PeldevexCache.GetRiyouByID(ScdHlpClip.riy).IsSpScd() || ScdHlpClip.hlp == hlp));
				contextMenuStrip2.Show(Cursor.Position);
			}
			else
			{
				ScSelectHlp scSelectHlp = new ScSelectHlp(ymd, itm.cel, hlp);
				scSelectHlp.ShowDialog();
				if (scSelectHlp.EndCode == FormResult.DataMod)
				{
					RefreshCalendarView();
				}
				scSelectHlp.Dispose();
			}
		}

		/// <summary>
		/// Runs from the context menu, or from a middle-click in a helper view, and reads
		/// selectedItem. It assumes a helper view, because it indexes helper with
		/// Jump.SelectedIndex - 2.
		/// </summary>
		private void toolStripEdit_Click(object sender, EventArgs e)
		{
			string[] fields = selectedItem.key.Split(',');
			int scd = int.Parse(fields[3]);
			int riy = int.Parse(fields[4]);
			int hlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
			int ymd = m_year * 10000 + m_month * 100 + selectedItem.day;
			if (PeldevexCache.GetRiyouByID(riy).IsSpScd())
			{
				using (SpScdReg spScdReg = new SpScdReg(ymd, hlp, scd))
				{
					spScdReg.ShowDialog();
					if (spScdReg.EndCode != 0)
					{
						RefreshCalendarView();
					}
					return;
				}
			}
			ScInputRiyA scInputRiyA = new ScInputRiyA(scd);
			scInputRiyA.ShowDialog();
			if (scInputRiyA.EndCode != 0)
			{
				RefreshCalendarView();
				scInputRiyA.Dispose();
				peldevexCalendar.Sort(selectedItem.cel, true);
			}
		}

		/// <summary>
		/// Unassigns the current helper from the selected visit. IsSpScd clients go through
		/// DeleteHelperOther; other clients drop every AttendHelper row for that helper and then
		/// save.
		/// </summary>
		private void toolStripHlpDel_Click(object sender, EventArgs e)
		{
			int chlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
			string[] fields = selectedItem.key.Split(',');
			int scd = int.Parse(fields[3]);
			int riy = int.Parse(fields[4]);
			RiyouEventEx riyouEventEx = new RiyouEventEx(scd);
			if (PeldevexCache.GetRiyouByID(riy).IsSpScd())
			{
				riyouEventEx.DeleteHelperOther(chlp);
				RefreshCalendarView();
			}
			else
			{
				riyouEventEx.AttendHelpers.RemoveAll((AttendHelper x) => x.hlp == chlp);
				riyouEventEx.Save();
				RefreshCalendarView();
			}
		}

		/// <summary>
		/// Records where the copy came from, meaning the view mode, list position and helper, so
		/// the paste checks in SelectedInOther and SelectedInHelper can compare against it.
		/// </summary>
		private void toolStripCopy_Click(object sender, EventArgs e)
		{
			string[] fields = selectedItem.key.Split(',');
			ScdHlpClip.jump = Jump.SelectedIndex;
			ScdHlpClip.list = HlpList.SelectedIndex;
			ScdHlpClip.model = new RiyouEventEx(int.Parse(fields[3]));
			ScdHlpClip.riy = int.Parse(fields[4]);
			ScdHlpClip.hlp = int.Parse(fields[5]);
		}

		/// <summary>
		/// Pastes onto the clicked day. In mode 1 the copy uses no helper; in helper modes it
		/// targets the current helper. CopyState results other than the three listed show no
		/// message, and the view is refreshed in every case.
		/// </summary>
		private void toolStripPaste_Click(object sender, EventArgs e)
		{
			int ymd = m_year * 10000 + m_month * 100 + selectedItem.day;
			RiyouEventEx model = ScdHlpClip.model;
			CopyState copyState;
			if (Jump.SelectedIndex == 1)
			{
				copyState = model.CopyToH(ymd);
			}
			else
			{
				int chlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
				copyState = model.CopyToH(ymd, chlp);
			}
			switch (copyState)
			{
			case CopyState.DoubleBooking:
				MessageDlg.ShowBox("前後のスケジュールとのブッキングがあります。", "かいすけ");
				break;
			case CopyState.ExpiredService:
				MessageDlg.ShowBox("期限切れのサービスのため貼り付けできません。", "かいすけ");
				break;
			case CopyState.RemovedHelper:
				MessageBox.Show($"他スケジュールとブッキングのあったヘルパー\r\n{model.HlpResetNames}の{model.HlpResetNum}名をリセットしました。", "かいすけ");
				break;
			}
			RefreshCalendarView();
		}

		private void toolStripHistory_Click(object sender, EventArgs e)
		{
			string[] fields = selectedItem.key.Split(',');
			int scdId = int.Parse(fields[3]);
			HistoryMenu historyMenu = new HistoryMenu(scdId);
			historyMenu.Show();
		}

		/// <summary>
		/// Shared by both day-history menu items. In modes 0 and 1, hlp stays 0.
		/// </summary>
		private void toolStripDayHistory_Click(object sender, EventArgs e)
		{
			int hlp = 0;
			bool byScd = false;
			if (Jump.SelectedIndex > 1)
			{
				hlp = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
			}
			int ymd = m_year * 10000 + m_month * 100 + selectedItem.day;
			HistoryMenu historyMenu = new HistoryMenu(ymd, hlp, byScd);
			historyMenu.Show();
		}

		/// <summary>
		/// Steps back one month, wrapping month 1 to month 12 of the previous year, then reloads
		/// the current view the same way RefreshCalendarView does.
		/// </summary>
		private void button1_Click(object sender, EventArgs e)
		{
			m_month--;
			if (m_month == 0)
			{
				m_year--;
				m_month = 12;
			}
			peldevexCalendar.SetYM(m_year, m_month);
			if (Jump.SelectedIndex == 0)
			{
				Jump_SelectedIndexChanged(Jump, EventArgs.Empty);
			}
			else if (HlpList.SelectedIndex != -1)
			{
				HlpList_SelectedIndexChanged(HlpList, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Steps forward one month, wrapping month 12 to month 1 of the next year.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
			m_month++;
			if (m_month == 13)
			{
				m_year++;
				m_month = 1;
			}
			peldevexCalendar.SetYM(m_year, m_month);
			if (Jump.SelectedIndex == 0)
			{
				Jump_SelectedIndexChanged(Jump, EventArgs.Empty);
			}
			else if (HlpList.SelectedIndex != -1)
			{
				HlpList_SelectedIndexChanged(HlpList, EventArgs.Empty);
			}
		}

		private void ScdHelper_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F2)
			{
				PrintPreview();
			}
			// KeyPreview is on, so Left and Right move focus between controls here in tab order,
			// wrapping at the ends.
			if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				SelectNextControl(base.ActiveControl, e.KeyCode == Keys.Right, tabStopOnly: true, nested: true, wrap: true);
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			PrintPreview();
		}

		private void PrintPreview()
		{
			if (!(Jump.SelectedIndex == -1))
			{
				// Reuses one print form and creates a new one only when none exists or the user
				// closed it.
				if (m_prtForm == null || m_prtForm.IsDisposed)
				{
					m_prtForm = new PrtSchedule();
				}
				m_prtForm.Show();
				m_prtForm.Activate();
				if (Jump.SelectedIndex == 0)
				{
					m_prtForm.DoProcessMonthly(m_year, m_month, 0, SkdUtil.ModeFlag.NotSet);
				}
				else if (!(HlpList.SelectedIndex == -1))
				{
					if (Jump.SelectedIndex == 1)
					{
						int id = others[HlpList.SelectedIndex].id;
						m_prtForm.DoProcessMonthly(m_year, m_month, id, SkdUtil.ModeFlag.HelperOther);
					}
					else
					{
						int id = helper[Jump.SelectedIndex - 2][HlpList.SelectedIndex].id;
						m_prtForm.DoProcessMonthly(m_year, m_month, id, SkdUtil.ModeFlag.Helper);
					}
				}
			}
		}

		/// <summary>
		/// Detaches the global handler so the closed form no longer receives change events, and
		/// closes any open print form.
		/// </summary>
		private void ScdHelper_FormClosed(object sender, FormClosedEventArgs e)
		{
			MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
			if (m_prtForm != null && !m_prtForm.IsDisposed)
			{
				m_prtForm.Close();
			}
		}

		/// <summary>
		/// Lets other code position the combos on a helper by id, using the same call that Load
		/// uses for owner-only users.
		/// </summary>
		public void SetHlpListIndex(int id)
		{
			PeldevexForm.SetJumpAndList(Jump, HlpList, helper, id, 2, focus: false);
		}

		private void Jump_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (!PeldevexForm.SearchSetHelperScd(Jump, HlpList, helper, isJump: true))
				{
					Jump.SelectAll();
					HlpList.Text = "ヘルパー無し";
				}
				else
				{
					HlpList.Focus();
				}
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				e.Handled = PeldevexForm.CycleJump(Jump, e.KeyCode == Keys.Up);
			}
		}

		private void Jump_Leave(object sender, EventArgs e)
		{
			// If the typed text does not match a group, Jump falls back to mode 0, and its
			// SelectedIndexChanged handler redraws the view.
			if (!PeldevexForm.SearchSetHelperScd(Jump, HlpList, helper, isJump: true))
			{
				Jump.SelectedIndex = 0;
			}
		}

		private void HlpList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Return)
			{
				if (!PeldevexForm.SearchSetHelperScd(Jump, HlpList, helper, isJump: false))
				{
					HlpList.Text = "ヘルパー無し";
				}
				HlpList.SelectAll();
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				e.Handled = PeldevexForm.CycleList(Jump, HlpList, e.KeyCode == Keys.Up);
			}
		}

		private void HlpList_Leave(object sender, EventArgs e)
		{
			// If the search fails, the placeholder text matches the mode: unassigned list, "other"
			// entries, or helper group.
			bool found = PeldevexForm.SearchSetHelperScd(Jump, HlpList, helper, isJump: false);
			if (!found)
			{
				switch (Jump.SelectedIndex)
				{
				case 0:
					HlpList.Text = "ﾍﾙﾊﾟ未設定の一覧";
					break;
				case 1:
					HlpList.Text = "未選択";
					break;
				default:
					HlpList.Text = "ヘルパー無し";
					break;
				}
			}
		}

		/// <summary>
		/// Attached to both combos; marks Enter as handled so the key-press is not processed
		/// further after KeyDown has dealt with it.
		/// </summary>
		private void List_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates the controls and wires their events. Both day-history menu items call
		/// toolStripDayHistory_Click. KeyPreview routes key presses to ScdHelper_KeyDown before the
		/// focused control.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.peldevexCalendar = new SynoTec.PeldevexCalendar();
			this.Jump = new System.Windows.Forms.ComboBox();
			this.HlpList = new System.Windows.Forms.ComboBox();
			this.SrvSum = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripHlpDel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripDayHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDayHistory2 = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenuStrip1.SuspendLayout();
			this.contextMenuStrip2.SuspendLayout();
			this.SuspendLayout();
			// 
			// peldevexCalendar
			// 
			this.peldevexCalendar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.peldevexCalendar.Location = new System.Drawing.Point(12, 39);
			this.peldevexCalendar.Name = "peldevexCalendar";
			this.peldevexCalendar.Size = new System.Drawing.Size(273, 256);
			this.peldevexCalendar.TabIndex = 5;
			this.peldevexCalendar.TabStop = false;
			this.peldevexCalendar.ItenSelected += new SynoTec.PeldevexCalendar.ItenSelectedEventHandler(this.peldevexCalendar_ItenSelected);
			// 
			// Jump
			// 
			this.Jump.FormattingEnabled = true;
			this.Jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Jump.Items.AddRange(new object[] {
            "未設定",
            "その他",
            "全",
            "あ",
            "か",
            "さ",
            "た",
            "な",
            "は",
            "ま",
            "や",
            "ら",
            "わ"});
			this.Jump.Location = new System.Drawing.Point(12, 12);
			this.Jump.Name = "Jump";
			this.Jump.Size = new System.Drawing.Size(75, 20);
			this.Jump.TabIndex = 12;
			this.Jump.SelectedIndexChanged += new System.EventHandler(this.Jump_SelectedIndexChanged);
			this.Jump.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Jump_KeyDown);
			this.Jump.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.Jump.Leave += new System.EventHandler(this.Jump_Leave);
			// 
			// HlpList
			// 
			this.HlpList.FormattingEnabled = true;
			this.HlpList.Location = new System.Drawing.Point(93, 12);
			this.HlpList.Name = "HlpList";
			this.HlpList.Size = new System.Drawing.Size(121, 20);
			this.HlpList.TabIndex = 1;
			this.HlpList.SelectedIndexChanged += new System.EventHandler(this.HlpList_SelectedIndexChanged);
			this.HlpList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.HlpList_KeyDown);
			this.HlpList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.HlpList.Leave += new System.EventHandler(this.HlpList_Leave);
			// 
			// SrvSum
			// 
			this.SrvSum.AutoSize = true;
			this.SrvSum.Location = new System.Drawing.Point(12, 298);
			this.SrvSum.Name = "SrvSum";
			this.SrvSum.Size = new System.Drawing.Size(29, 12);
			this.SrvSum.TabIndex = 8;
			this.SrvSum.Text = "集計";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(220, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(57, 23);
			this.button1.TabIndex = 9;
			this.button1.Text = "≪前月";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(283, 10);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(57, 23);
			this.button2.TabIndex = 10;
			this.button2.Text = "翌月≫";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(346, 10);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(107, 23);
			this.btnPrint.TabIndex = 11;
			this.btnPrint.Text = "印刷確認 (F2)";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEdit,
            this.toolStripCopy,
            this.toolStripSeparator1,
            this.toolStripHlpDel,
            this.toolStripSeparator2,
            this.toolStripHistory,
            this.toolStripDayHistory});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(192, 126);
			// 
			// toolStripEdit
			// 
			this.toolStripEdit.Name = "toolStripEdit";
			this.toolStripEdit.Size = new System.Drawing.Size(191, 22);
			this.toolStripEdit.Text = "スケジュール編集(&O)";
			this.toolStripEdit.Click += new System.EventHandler(this.toolStripEdit_Click);
			// 
			// toolStripCopy
			// 
			this.toolStripCopy.Name = "toolStripCopy";
			this.toolStripCopy.Size = new System.Drawing.Size(191, 22);
			this.toolStripCopy.Text = "コピー(&C)";
			this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(188, 6);
			// 
			// toolStripHlpDel
			// 
			this.toolStripHlpDel.Name = "toolStripHlpDel";
			this.toolStripHlpDel.Size = new System.Drawing.Size(191, 22);
			this.toolStripHlpDel.Text = "ヘルパー割当解除(&D)";
			this.toolStripHlpDel.Click += new System.EventHandler(this.toolStripHlpDel_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(188, 6);
			// 
			// toolStripHistory
			// 
			this.toolStripHistory.Name = "toolStripHistory";
			this.toolStripHistory.Size = new System.Drawing.Size(191, 22);
			this.toolStripHistory.Text = "変更履歴(&M)";
			this.toolStripHistory.Click += new System.EventHandler(this.toolStripHistory_Click);
			// 
			// toolStripDayHistory
			// 
			this.toolStripDayHistory.Name = "toolStripDayHistory";
			this.toolStripDayHistory.Size = new System.Drawing.Size(191, 22);
			this.toolStripDayHistory.Text = "該当日履歴(&H)";
			this.toolStripDayHistory.Click += new System.EventHandler(this.toolStripDayHistory_Click);
			// 
			// contextMenuStrip2
			// 
			this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPaste,
            this.toolStripSeparator3,
            this.toolStripDayHistory2});
			this.contextMenuStrip2.Name = "contextMenuStrip2";
			this.contextMenuStrip2.Size = new System.Drawing.Size(156, 54);
			// 
			// toolStripPaste
			// 
			this.toolStripPaste.Name = "toolStripPaste";
			this.toolStripPaste.Size = new System.Drawing.Size(155, 22);
			this.toolStripPaste.Text = "貼り付け(&P)";
			this.toolStripPaste.Click += new System.EventHandler(this.toolStripPaste_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(152, 6);
			// 
			// toolStripDayHistory2
			// 
			this.toolStripDayHistory2.Name = "toolStripDayHistory2";
			this.toolStripDayHistory2.Size = new System.Drawing.Size(155, 22);
			this.toolStripDayHistory2.Text = "該当日履歴(&H)";
			this.toolStripDayHistory2.Click += new System.EventHandler(this.toolStripDayHistory_Click);
			// 
			// ScdHelper
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 562);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.SrvSum);
			this.Controls.Add(this.HlpList);
			this.Controls.Add(this.Jump);
			this.Controls.Add(this.peldevexCalendar);
			this.ImeMode = System.Windows.Forms.ImeMode.On;
			this.KeyPreview = true;
			this.Name = "ScdHelper";
			this.Text = "ヘルパースケジュール";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScdHelper_FormClosed);
			this.Load += new System.EventHandler(this.ScdHelper_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScdHelper_KeyDown);
			this.Resize += new System.EventHandler(this.ScdHelper_Resize);
			this.contextMenuStrip1.ResumeLayout(false);
			this.contextMenuStrip2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
