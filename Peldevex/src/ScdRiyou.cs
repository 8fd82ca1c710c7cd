/*
 * Shows one entry's monthly schedule from the riyou table on a calendar and lets the user add,
 * edit, copy, paste and delete its events and free memos. Choosing in Jump refills RiyList, and a
 * selection in RiyList runs the main loader, which fills the calendar for m_year/m_month and
 * builds the per-service totals in SrvSum. A calendar click records the item in selected_itm and
 * then opens a dialog or a context menu, whose handlers read selected_itm.key afterwards. Changes
 * raised through MainMenu.ScdChangedEvent trigger a reload, and handlers that write schedule data
 * detach that handler while they write, then reload once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;

using SynoTec;
using SynoTec.Model;
using SynoTec.View;
using SynoTec.Util;
using SynoTec.Domain;
using SynoTec.Model.User;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;

namespace Peldevex
{
	public partial class ScdRiyou : Form
	{
		/// <summary>
		/// The displayed month. The previous and next buttons step it with wrap-around, and every
		/// yyyymm or yyyymmdd value sent to providers and dialogs is built from it.
		/// </summary>
		int m_year, m_month;
		/// <summary>
		/// Filled by InitRiyCombo and indexed as riyou[Jump.SelectedIndex][RiyList.SelectedIndex],
		/// so both indexes must be non-negative before it is read.
		/// </summary>
		List<Riyou>[] riyou;
		/// <summary>
		/// The last item given to peldevexCalendar_ItenSelected. The menu handlers read its key,
		/// day and cel, so they rely on that event having run first.
		/// </summary>
		CalendarSelectedItem selected_itm;
		/// <summary>
		/// A single preview window that is reused while open, recreated once disposed, and closed
		/// together with this form.
		/// </summary>
		PrtSchedule m_prtForm;

		/// <summary>
		/// Serializes the detach, reload and reattach sequence in RefreshCalendarView.
		/// </summary>
		private object syncObject = new object();

		public ScdRiyou(int y, int m)
		{
			// Controls must exist before InitPeldevexScd and the menu changes below touch them.
			this.InitializeComponent();

			PeldevexForm.InitPeldevexScd(this);

			m_year = y;
			m_month = m;

			toolStripSeparator1.Enabled = false;
			toolStripSeparator2.Enabled = false;
			toolStripSeparator3.Enabled = false;

			// The history items stay visible only when logging is enabled and the user holds both
			// permissions.
			if (!PeldevexUtil.peldevex_config2.EnableLog || !PeldevexRoleManager.CurrentUserCan(KOps.manage_helper_schedule) || !PeldevexRoleManager.CurrentUserCan(KOps.view_past_schedule))
			{
				toolStripSeparator2.Visible = false;
				toolStripSeparator3.Visible = false;
				toolStripHistory.Visible = false;
				toolStripDayHistory.Visible = false;
				toolStripDayHistory2.Visible = false;
			}

            // Enabled depends on permission, while UpdateDeleteButton separately sets Visible from
            // the viewed month.
            btnDelAll.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule);
			UpdateDeleteButton();

			// FormClosed removes this subscription.
			MainMenu.ScdChangedEvent += this.HandleScdChangedEvent;
		}

		/// <summary>
		/// Reloads the current selection by calling the loader directly. The handler is detached
		/// first so an ScdChangedEvent raised during the reload cannot re-enter it. Removing and
		/// re-adding it leaves the subscription count unchanged.
		/// </summary>
		private void RefreshCalendarView()
		{
			lock (syncObject) {
				MainMenu.ScdChangedEvent -= this.HandleScdChangedEvent;

				this.RiyList_SelectedIndexChanged(this, EventArgs.Empty);

				MainMenu.ScdChangedEvent += this.HandleScdChangedEvent;
			}
		}

		private void HandleScdChangedEvent(object sender, EventArgs e)
		{
			this.RefreshCalendarView();
		}

		private void ScdRiyou_Load(object sender, EventArgs e)
		{
			// Month, holidays and weekend colouring are set before any data is loaded.
			peldevexCalendar.SetYM(m_year, m_month);
			peldevexCalendar.SetHoliday(CalendarService.GetHolidays());

			peldevexCalendar.SetSatSunBack(PeldevexUtil.peldevex_config2.SatSunBack);

			riyou = PeldevexForm.InitRiyCombo(RiyList);
			this.ScdRiyou_Resize(this, EventArgs.Empty);

			// Setting this fires Jump_SelectedIndexChanged, so it must come after riyou is
			// assigned on the line above.
			Jump.SelectedIndex = 0;
		}

		/// <summary>
		/// The calendar fills the client area less 30 px in width and three font lines plus 35 px
		/// in height, leaving room for SrvSum. For example, with a client size of 884x562 and a
		/// Font.Height of 12, the calendar becomes 854x491.
		/// </summary>
		private void ScdRiyou_Resize(object sender, EventArgs e)
		{
			Size org = ClientSize;
			org.Width -= 30;
			org.Height -= Font.Height * 3 + 35;
			peldevexCalendar.Size = org;

			SrvSum.Top = peldevexCalendar.Bottom + 8;
		}

		private void Jump_SelectedIndexChanged(object sender, EventArgs e)
		{
			PeldevexForm.JumpRiyouScd(Jump, RiyList, riyou);
			// With an empty list the loader would return early, so the calendar and the totals are
			// cleared here.
			if (RiyList.Items.Count == 0) {
				peldevexCalendar.InitData();
				peldevexCalendar.Refresh();
				SrvSum.Text = "";
			}
		}

		/// <summary>
		/// Main loader. It does nothing unless both combos have a selection. It clears the
		/// calendar, adds one day entry per event of the month, adds memos as cell entries and then
		/// writes the totals.
		/// </summary>
		private void RiyList_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (Jump.SelectedIndex == -1 || RiyList.SelectedIndex == -1)
				return;

			peldevexCalendar.InitData();

			//サービス提供時間集計用
			int[] sv_sum = new int[PeldevexCache.GetSrvNum()];
			int sv_total = 0;

			// yyyymm form, e.g. year Y and month 7 give Y*100+7.
			int year_month = m_year * 100 + m_month;

			//利用者スケジュールの読み込み
			int rid = riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id;
            RiyouEvent[] RsvModels = RiyouEventProvider.GetMthRiyouEventsByR(year_month, rid);
			bool exist_skd = false;
			foreach (var model in RsvModels) {
				int id = model.id;
				int ymd = model.ymd;
				int sthm = model.sthm;
				int edhm = model.edhm;
				string code = model.srv;
				var srv = PeldevexCache.GetService(code);

				//利用者スケジュールの書き込み
				int hindex = -1;
				string dis_name = "";
				List<AttendHelper> helpers = new List<AttendHelper>(model.attend.Length);
				foreach (var ah in model.attend) {
					var seiq = ah.seiq;
					// Each attendee with seiq 1 adds the event once more. For times in hhmm form,
					// sthm 930 and edhm 1115 give (11*60+15)-(9*60+30) = 105 minutes, so two such
					// attendees add 210.
					if (seiq == 1) {
						if (hindex == -1) hindex = helpers.Count;
						if (srv.sisetsu == 0) {
							sv_sum[srv.no] += (edhm / 100 * 60 + edhm % 100) - (sthm / 100 * 60 + sthm % 100);
						}
						else {
							sv_sum[srv.no] += 1;
						}
					}
					helpers.Add(new AttendHelper { hlp = ah.hlp, seiq = seiq });
				}

				int rep_hlp;
				// An event without attendees still counts once and shows a fixed label with helper
				// id 0.
				if (helpers.Count == 0) {
					rep_hlp = 0;
					dis_name = "未設定";
					if (srv.sisetsu == 0) {
						sv_sum[srv.no] += (edhm / 100 * 60 + edhm % 100) - (sthm / 100 * 60 + sthm % 100);
					}
					else {
						sv_sum[srv.no] += 1;
					}
				}
				else {
					// Without a seiq-1 attendee the first attendee is shown in parentheses.
					// Otherwise the first seiq-1 attendee is shown without them, and a suffix is
					// added when there is more than one attendee.
					if (hindex == -1) {
						rep_hlp = helpers[0].hlp;
						dis_name = string.Format("({0}H)", PeldevexCache.GetHelperByID(helpers[0].hlp).name1);
					}
					else {
						rep_hlp = helpers[hindex].hlp;
						dis_name = string.Format("{0}H", PeldevexCache.GetHelperByID(helpers[hindex].hlp).name1);
					}
					if (helpers.Count > 1) {
						dis_name += "他";
					}
				}
				// Other handlers split this key by position: [3] is the event id, [4] is rid and
				// [6] is rep_hlp.
				string key = string.Format("{0},{1},{2},{3},{4},{5},{6}", sthm, edhm, ymd, id, rid, code, rep_hlp);
				// For example, sthm 930 and edhm 1115 give "09:30～11:15 " followed by dis_name.
				string txt = string.Format("{0:00}:{1:00}～{2:00}:{3:00} {4}", sthm / 100, sthm % 100, edhm / 100, edhm % 100, dis_name);
				peldevexCalendar.AddDayData(ymd % 100, key, (int)srv.red, (int)srv.green, (int)srv.blue, txt);
				exist_skd = true;
			}

			//自由記入欄の読み込み
			var RmmModels = RiyouEventProvider.GetFreeMemos('r', rid, year_month);
			foreach (var model in RmmModels) {
				int day = model.ymc;
				string text = model.memo;
				// The key "9999" is how peldevexCalendar_ItenSelected tells memos apart from
				// events.
				peldevexCalendar.AddCelData(day % 100, "9999", 0, 0, 0, text);
			}

			// Month copy is offered only for a month with no events and when the user has the
			// permission.
			btnPrevMonthCopy.Enabled = !exist_skd && PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_month);

			//提供票にあるサービスにまとめる
			var amounts_table = new Hashtable();
			foreach (var model in RiyouEx.GetRiyouServices(rid)) {
				amounts_table[model.srv] = model.sikyu;
			}

			peldevexCalendar.Refresh();

			//集計の表示
			SrvSum.Text = "";
			for (int i = 0; i < sv_sum.Length; i++) {
				if (sv_sum[i] != 0) {
					bool sisetsu = false;
					var srv = PeldevexCache.GetServiceByNo(i);
					// With no limit entry, time services show h:mm and the others show a day
					// count. A limit of 99999999 is shown the same way.
					if (amounts_table[srv.code] == null) {
						if (srv.sisetsu == 0) {
							SrvSum.Text += string.Format("{0}　{1}:{2:00}　", srv.txtS, sv_sum[i] / 60, sv_sum[i] % 60);
						}
						else {
							sisetsu = true;
							SrvSum.Text += string.Format("{0}　{1}日　", srv.txtS, sv_sum[i]);
						}
					}
					else {
						int ss = (int)amounts_table[srv.code];
						if (srv.sisetsu == 0) {
							if (ss == 99999999) {
								SrvSum.Text += string.Format("{0}　{1}:{2:00}　", srv.txtS, sv_sum[i] / 60, sv_sum[i] % 60);
							}
							else {
								// The limit is in minutes, like the sum. A sum of 105 with ss 600
								// shows as 1:45/10:00.
								SrvSum.Text += string.Format("{0}　{1}:{2:00}/{3}:{4:00}　", srv.txtS, sv_sum[i] / 60, sv_sum[i] % 60, ss / 60, ss % 60);
							}
						}
						else {
							sisetsu = true;
							if (ss == 99999999) {
								SrvSum.Text += string.Format("{0}　{1}日　", srv.txtS, sv_sum[i]);
							}
							else {
								SrvSum.Text += string.Format("{0}　{1}日/{2}日　", srv.txtS, sv_sum[i], ss);
							}
						}
					}
					// Only time-based services feed the total, so a total appears only if one of
					// them is nonzero.
					if (!sisetsu) sv_total += sv_sum[i];
				}
			}

			if (sv_total > 0) {
				SrvSum.Text += string.Format("トータル　{0}:{1:00}", sv_total / 60, sv_total % 60);
			}
		}

		private void peldevexCalendar_ItenSelected(object sender, CalendarSelectedItem itm)
		{
			// Focus moves to RiyList before the guard, so it moves even when nothing is selected.
			RiyList.Select();
			if (Jump.SelectedIndex == -1 || RiyList.SelectedIndex == -1)
				return;
			selected_itm = itm;
			int riy = riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id;
			//日付のダブルクリック
			int year_month_day = m_year * 10000 + m_month * 100 + itm.day;
			int year_month_cel = m_year * 10000 + m_month * 100 + itm.cel;

			// A user with manage_schedule_read_only only gets a read-only view of visits, and clicking an empty
			// cell or a memo does nothing. Every branch below is reached only without that
			// permission.
			if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only)) {
				if (itm.day != -1 && itm.key != "" && itm.key != "9999") {
					var id = int.Parse((itm.key.Split(','))[3]);
					var form = new ScInputRiyA(id) { IsReadOnly = true };
					form.ShowDialog();
					form.Dispose();
				}
				return;
			}
			// A day of -1 with a valid cel opens the memo dialog for that cell.
			if (itm.day == -1) {
				if (itm.cel != -1) {
					var form = new FreeMemoDlg('r', riy, year_month_cel);
					if (form.ShowDialog() == DialogResult.OK) {
						RefreshCalendarView();
					}
					form.Dispose();
				}
			}
			else {
				if (itm.key != "") {
					if (itm.key == "9999") {
						var form = new FreeMemoDlg('r', riy, year_month_cel);
						if (form.ShowDialog() == DialogResult.OK) {
							RefreshCalendarView();
						}
						form.Dispose();
					}
					else {
						// The mouse button still held when the event is raised chooses the action:
						// right opens the menu, middle edits helpers if permitted, and anything
						// else edits the event.
						if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
							string[] sp = itm.key.Split(',');
							// Without delete_schedule, deleting is allowed only with delete_schedule_one and when
							// ExistsHlpNum for this event returns 0.
							toolStripDel.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule) || (PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule_one) && RiyouEventEx.ExistsHlpNum(int.Parse(sp[3])) == 0);
							toolStripEditHlp.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper);
							contextMenu1.Show(Cursor.Position);
						}
						else if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle && PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper)) {
							toolStripMenuItem2_Click(this, EventArgs.Empty);
						}
						else {
							toolStripMenuItem1_Click(this, EventArgs.Empty);
						}
					}
				}
				else {
					if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right) {
						// Paste is possible only when the copied event came from the same entry.
						toolStripPaste.Enabled = ScdRiyClip.riy == riy;
						contextMenu2.Show(Cursor.Position);
					}
					else {
						var form = new ScSelectRiy(year_month_day, itm.cel, riy);
						form.ShowDialog();
						// The view reloads only when the dialog reports DataMod.
						if (form.EndCode == FormResult.DataMod) {
							RefreshCalendarView();
						}
						form.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Opens the event editor for key field [3]. On any result except Invalid it reloads the
		/// view and re-sorts the selected cell.
		/// </summary>
		private void toolStripMenuItem1_Click(object sender, EventArgs e)
		{
			var id = int.Parse((selected_itm.key.Split(','))[3]);
			var form = new ScInputRiyA(id);
			form.ShowDialog();
			if (form.EndCode == FormResult.Invalid) return;
			this.RefreshCalendarView();
			form.Dispose();
			this.peldevexCalendar.Sort(selected_itm.cel, true);
		}

		/// <summary>
		/// Opens the helper editor for the event, and reloads unless the dialog returns Invalid.
		/// </summary>
		private void toolStripMenuItem2_Click(object sender, EventArgs e)
		{
			string[] sp = (selected_itm.key.Split(','));
			int id = int.Parse(sp[3]);
			var form = new ScInputDok(id);
			form.ShowDialog();
			if (form.EndCode != FormResult.Invalid) {
				RefreshCalendarView();
			}
			form.Dispose();
		}

		private void toolStripDel_Click(object sender, EventArgs e)
		{
			// Cancel is the default button, so pressing Enter keeps the event.
			if (MessageBox.Show("スケジュールを削除してもよろしいですか？", "情報", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;

			var id = int.Parse((selected_itm.key.Split(','))[3]);
			new RiyouEventEx(id).Delete();

			this.RefreshCalendarView();
		}

		private void toolStripCopy_Click(object sender, EventArgs e)
		{
			var sp = this.selected_itm.key.Split(',');

			// The static ScdRiyClip holds the event, rid and representative helper from the key
			// until the next copy.
			ScdRiyClip.model = new RiyouEventEx(int.Parse(sp[3]));
			ScdRiyClip.riy = int.Parse(sp[4]);
			ScdRiyClip.hlp = int.Parse(sp[6]);
		}

		private void toolStripPaste_Click(object sender, EventArgs e)
		{
			// The target date is the day of the empty cell that was right-clicked.
			int year_month_day = m_year * 10000 + m_month * 100 + selected_itm.day;
			var flip = ScdRiyClip.model;
			switch (flip.CopyToR(year_month_day, ScdRiyClip.hlp)) {
				case CopyState.DoubleBooking:
					MessageDlg.ShowBox("前後のスケジュールとのブッキングがあります。", "かいすけ");
					break;
				case CopyState.ExpiredService:
					MessageDlg.ShowBox("期限切れのサービスのため貼り付けできません。", "かいすけ");
					break;
				case CopyState.RemovedHelper:
					MessageBox.Show(String.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", flip.HlpResetNames, flip.HlpResetNum), "かいすけ");
					break;
			}
			// Reloads whatever CopyToR returned, including results that are not shown in a
			// message.
			this.RefreshCalendarView();
		}

		private void toolStripHistory_Click(object sender, EventArgs e)
		{
			var id = int.Parse((selected_itm.key.Split(','))[3]);
			new HistoryMenu(id).Show();
		}

		private void toolStripDayHistory_Click(object sender, EventArgs e)
		{
			var rid = riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id;
			// Day history for the current entry, with yyyymmdd built from the selected day.
			new HistoryMenu(m_year * 10000 + m_month * 100 + selected_itm.day, rid, true).Show();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			// January steps back to December of the previous year.
			if (--m_month == 0)
			{
				--m_year;
				m_month = 12;
			}
			peldevexCalendar.SetYM(m_year, m_month);
			// Reloads only when an entry is selected. UpdateDeleteButton re-evaluates visibility
			// for the new month.
			if (Jump.SelectedIndex != -1 && RiyList.SelectedIndex != -1 && RiyList.Items.Count > 0)
				RiyList_SelectedIndexChanged(RiyList, EventArgs.Empty);
			UpdateDeleteButton();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			// December steps forward to January of the next year.
			if (++m_month == 13)
			{
				++m_year;
				m_month = 1;
			}
			peldevexCalendar.SetYM(m_year, m_month);
			if (Jump.SelectedIndex != -1 && RiyList.SelectedIndex != -1 && RiyList.Items.Count > 0)
				RiyList_SelectedIndexChanged(RiyList, EventArgs.Empty);
			UpdateDeleteButton();
		}

		private void ScdRiyou_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview lets the form see these keys before the focused control. Left and Right
			// move through the tab order.
			if (e.KeyCode == Keys.F2)
			{
				PrintPreview();
			}
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				this.SelectNextControl(this.ActiveControl, e.KeyCode == Keys.Right, true, true, true);
			}
		}

		private void btnPrint_Click(object sender, EventArgs e)
		{
			PrintPreview();
		}

		private void PrintPreview()
		{
			if (Jump.SelectedIndex == -1 || RiyList.SelectedIndex == -1)
				return;

			// Holding Shift when the preview opens hides helpers. The setting in force before that
			// is passed to the preview as org_hide_hlp.
			bool org_hide_hlp = SkdBuilder.PrintSettings.UnDisplayHelpers;
			SkdBuilder.PrintSettings.UnDisplayHelpers = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

			int rid = riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id;

			if (m_prtForm == null || m_prtForm.IsDisposed)
				m_prtForm = new PrtSchedule();
			m_prtForm.Show();
			m_prtForm.Activate();

			m_prtForm.org_hide_hlp = org_hide_hlp;
			m_prtForm.DoProcessMonthly(m_year, m_month, rid, SkdUtil.ModeFlag.Riyou);
		}

		private void ScdRiyou_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Also removes the ScdChangedEvent subscription so a closed form is no longer called.
			if (m_prtForm != null && !m_prtForm.IsDisposed)
				m_prtForm.Close();
			MainMenu.ScdChangedEvent -= this.HandleScdChangedEvent;
		}

		/// <summary>新規の利用者でスケジュール画面を開いたときに使用</summary>
		public void SetRiyListIndex(int id)
		{
			// Selects the entry with this id in both combos.
			PeldevexForm.SetJumpAndList(Jump, RiyList, riyou, id, 0);
		}

		private void Jump_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) {
				// On a failed search Jump's text is selected for retyping and RiyList shows a
				// placeholder. On success focus moves to RiyList.
				if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyou, true)) {
					Jump.SelectAll();
					RiyList.Text = "利用者無し";
					return;
				}
				else {
					RiyList.Focus();
				}
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
				// Handled is set to CycleJump's result.
				e.Handled = PeldevexForm.CycleJump(Jump, e.KeyCode == Keys.Up);
			}
		}

		private void Jump_Leave(object sender, EventArgs e)
		{
			// Runs the same search as Enter, so leaving the box selects the typed entry or shows
			// the placeholder.
			if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyou, true)) {
				RiyList.Text = "利用者無し";
			}
		}

		private void RiyList_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter) {
				// Searches with false instead of true, the flag Jump's handlers pass.
				if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyou, false)) {
					RiyList.Text = "利用者無し";
				}
				RiyList.SelectAll();
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down) {
				e.Handled = PeldevexForm.CycleList(Jump, RiyList, e.KeyCode == Keys.Up);
			}
		}

		private void RiyList_Leave(object sender, EventArgs e)
		{
			if (!PeldevexForm.SearchSetRiyou(Jump, RiyList, riyou, false)) {
				RiyList.Text = "利用者無し";
			}
		}

		/// <summary>J/Rジャンプコンボ、R/Sリストコンボのエンターボタン無効化</summary>
		private void List_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Suppresses the Enter character so only the KeyDown handlers act on Enter.
			if (e.KeyChar == 0x0D) e.Handled = true;
		}

		private void btnPrevMonthCopy_Click(object sender, EventArgs e)
		{
			if (Jump.SelectedIndex == -1 || RiyList.SelectedIndex == -1)
				return;
			// The handler is detached while the copy dialog runs, and the view reloads once
			// afterwards.
			MainMenu.ScdChangedEvent -= this.HandleScdChangedEvent;

			using (var frm = new MthCopySelect(m_year, m_month, this.riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id)) {
				frm.ShowDialog();
			}
			MainMenu.ScdChangedEvent += this.HandleScdChangedEvent;
			this.RefreshCalendarView();
		}

		private void UpdateDeleteButton()
		{
			// The day is 8, so the button stays visible until the 7th of the viewed month and for
			// every later month.
			DateTime firstOfViewedMonth = new DateTime(m_year, m_month, 8);
			btnDelAll.Visible = (DateTime.Today < firstOfViewedMonth);
		}

		private void btnDelAll_Click(object sender, EventArgs e)
		{
			if (Jump.SelectedIndex == -1 || RiyList.SelectedIndex == -1)
				return;

			// Two confirmations, each with Cancel as the default button.
			if (MessageBox.Show("スケジュール内容をすべて削除します。\r\nよろしいですか？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;

			if (MessageBox.Show("この操作は取り消しできません。", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
				return;

			// Detached during the bulk delete so the view reloads only once, at the end.
			MainMenu.ScdChangedEvent -= this.HandleScdChangedEvent;

			VariousService.DeleteAllSkd(m_year, m_month, riyou[Jump.SelectedIndex][RiyList.SelectedIndex].id);

			MainMenu.ScdChangedEvent += this.HandleScdChangedEvent;
			RefreshCalendarView();
			//スケジュール編集中のフラグ落とし
			PeldevexUtil.UpdateEditFlagScd();
		}
	}
}
