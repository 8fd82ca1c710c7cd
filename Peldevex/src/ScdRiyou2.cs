/*
 * Shows one service user's schedule for one month in a calendar, with the user picked through a
 * group combo (jump) and a user combo (riyList). Picking a user loads that month's events and free
 * memos for them into the calendar. Mouse clicks on cells and items open entry, memo, edit or
 * history dialogs or one of two context menus. All reloads go through RefreshCalendarView, which
 * unhooks MainMenu.ScdChangedEvent while it reloads. Actions that write data also unhook the
 * handler around the write and then refresh once. Copy and paste go through ScdRiyClip, whose
 * fields are set and read through the type rather than through an instance.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SynoTec;
using SynoTec.View;
using SynoTec.Util;
using SynoTec.Model.Schedule;
using SynoTec.Domain;
using SynoTec.Model.User;

namespace Peldevex
{
    public partial class ScdRiyou2 : Form
    {
        /// <summary>
        /// First day of the displayed month. The constructor builds it with day 1, and
        /// AddMonths(±1) keeps day 1, so the yyyyMM and yyyyMMdd arithmetic below can add a day
        /// number to Year*10000 + Month*100.
        /// </summary>
        DateTime target;
        /// <summary>
        /// Filled by InitRiyCombo at Load. It is indexed as
        /// riyous[jump.SelectedIndex][riyList.SelectedIndex] to get the selected user, so both
        /// combo indexes must be valid before it is read.
        /// </summary>
        List<Riyou>[] riyous;
        /// <summary>
        /// Arguments of the last calendar mouse-down. The context-menu handlers and EditSchedule
        /// read it, so they depend on a mouse-down having set it first.
        /// </summary>
        KCalendarItemMouseDownEventArgs selectedItem;

        //スケジュール印刷フォーム
        PrtSchedule prtForm;

        /// <summary>
        /// y and m are the year and month shown first; the DateTime constructor throws if m is
        /// outside 1 to 12.
        /// </summary>
        public ScdRiyou2(int y, int m)
        {
            InitializeComponent();

            PeldevexForm.InitPeldevexScd(this);
            riyList.Select();

            target = new DateTime(y, m, 1);

            toolStripSeparator1.Enabled = false;
            toolStripSeparator2.Enabled = false;
            toolStripSeparator3.Enabled = false;
            // The history menu items are kept only when logging is enabled and the user has both
            // the view-past and manage-helper permissions; otherwise they are hidden together with
            // the separators around them.
            if (!(PeldevexUtil.peldevex_config2.EnableLog
                && PeldevexRoleManager.CurrentUserCan(KOps.view_past_schedule)
                && PeldevexRoleManager.CurrentUserCan(KOps.manage_helper_schedule)))
            {
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripHistory.Visible = false;
                toolStripDayHistory.Visible = false;
                toolStripDayHistory2.Visible = false;
            }
            // Permission decides whether the delete-all button is enabled; UpdateDeleteButton
            // decides separately whether it is visible.
            btnDelAll.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule);
            UpdateDeleteButton();

            if (PeldevexUtil.peldevex_config2.NameBack)
            {
                // 利用者名リストをオーナードローで描画する
                this.riyList.DrawMode = DrawMode.OwnerDrawFixed;
            }

            // This handler is removed again in ScdRiyou2_FormClosed.
            MainMenu.ScdChangedEvent += HandleScdChangedEvent;
        }

        private void HandleScdChangedEvent(object sender, EventArgs e)
        {
            RefreshCalendarView();
        }

        private object syncObject = new object();

        /// <summary>
        /// Reloads the selected user's month. The handler is detached during the reload so that a
        /// ScdChangedEvent raised while reloading does not call back into this reload, and the lock
        /// keeps two callers from interleaving the detach and reattach.
        /// </summary>
        private void RefreshCalendarView()
        {
            lock (syncObject)
            {
                MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
                riyList_SelectedIndexChanged(this, EventArgs.Empty);
                MainMenu.ScdChangedEvent += HandleScdChangedEvent;
            }
        }

        /// <summary>
        /// Delete-all stays visible while today is before the 8th day of the displayed month. For
        /// example, target 2015-04-01 gives a limit of 2015-04-08, so the button shows through
        /// April 7 and is hidden from April 8. Later months always show it.
        /// </summary>
        private void UpdateDeleteButton()
        {
            var deleteLimit = target.AddDays(7);
            btnDelAll.Visible = DateTime.Today < deleteLimit;
        }

        /// <summary>
        /// Holidays and year/month are set before the user list is filled. Setting
        /// jump.SelectedIndex from -1 to 0 fires jump_SelectedIndexChanged, which fills riyList for
        /// the first group.
        /// </summary>
        private void ScdRiyou2_Load(object sender, EventArgs e)
        {
            // 当月のスケジュールを表示
            peldevexCalendar.ToPaintBgColor = PeldevexUtil.peldevex_config2.SatSunBack;
            peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            peldevexCalendar.SetYearMonth(target.Year, target.Month);
            riyous = PeldevexForm.InitRiyCombo(riyList);
            jump.SelectedIndex = 0;

        }

        /// <summary>
        /// Removing the handler stops the static event from calling this closed form; an open print
        /// form is closed along with it.
        /// </summary>
        private void ScdRiyou2_FormClosed(object sender, FormClosedEventArgs e)
        {
            MainMenu.ScdChangedEvent -= HandleScdChangedEvent;

            // スケジュール印刷フォームを閉じる
            if (prtForm != null && !prtForm.IsDisposed)
            {
                prtForm.Close();
            }
        }

        /// <summary>
        /// 親画面から初期リスト選択
        /// </summary>
        /// <param name="id">選択していた利用者ID</param>
        public void SetRiyListIndex(int id)
        {
            // Selects the group and user for the given id, using the same helper the search logic
            // uses.
            PeldevexForm.SetJumpAndList(jump, riyList, riyous, id, 0, false);
            riyList.SelectAll();
        }

        /// <summary>
        /// KeyDownイベント設定
        /// </summary>
        private void ScdRiyou2_KeyDown(object sender, KeyEventArgs e)
        {
            // F2キーでプレビュー画面
            if (e.KeyCode == Keys.F2)
            {
                PrintPreview();
            }

            // Enter押下の場合は、検索ロジックへ
            if (e.KeyCode == Keys.Return)
            {
                // ActiveControl is compared by Name. Enter on the group combo searches with true
                // and moves focus to the user list when the search succeeds; Enter on the user
                // list confirms the current entry.
                if (this.ActiveControl.Name == jump.Name)
                {
                    if (!PeldevexForm.SearchSetRiyou(jump, riyList, riyous, true))
                    {
                        jump.SelectAll();
                        riyList.Text = "利用者無し";
                    }
                    else
                    {
                        riyList.Focus();
                    }
                }
                else if (this.ActiveControl.Name == riyList.Name)
                {
                    // 現在選択されているもので確定する
                    if (!PeldevexForm.SearchSetRiyou(jump, riyList, riyous, false))
                    {
                        riyList.Text = "利用者無し";
                    }
                    riyList.SelectAll();
                }
                // Enter is fully handled here, so the arrow-key branches below are not reached.
                return;
            }

            // Up or Down押下の場合は、ふりわけへ
            if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {
                if (this.ActiveControl.Name == jump.Name)
                {
                    // Up or Down cycles the group or the user list, and e.Handled takes the
                    // helper's return value.
                    e.Handled = PeldevexForm.CycleJump(jump, e.KeyCode == Keys.Up);
                }
                else if (this.ActiveControl.Name == riyList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(jump, riyList, e.KeyCode == Keys.Up);
                }
                return;
            }

            // Left or Right押下の場合は、フォーカス移動
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Right moves focus forward and Left moves it backward, wrapping around the
                // controls.
                this.SelectNextControl(this.ActiveControl, (e.KeyCode == Keys.Right), true, true, true);
            }

        }

        /// <summary>
        /// ふりわけ変更時処理
        /// </summary>
        private void jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            PeldevexForm.JumpRiyouScd(jump, riyList, riyous);
            // A group with no users leaves no selection to load, so the calendar is emptied
            // instead.
            if (riyList.Items.Count == 0)
            {
                peldevexCalendar.RemoveAllCellData();
            }
        }

        /// <summary>
        /// リスト変更時処理
        /// </summary>
        private void riyList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The menus act on selectedItem of the previous view, so they are closed before the
            // data changes.
            contextMenu1.Close();
            contextMenu2.Close();

            // Both combos need a selection before riyous can be indexed.
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1)
            {
                return;
            }

            // For example, April 2015 gives 2015*100 + 4 = 201504.
            int yyyyMM = (target.Year * 100) + target.Month;
            var riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;

            // データの初期化
            RiyouEvent[] evs = RiyouEventProvider.GetMthRiyouEventsByR(yyyyMM, riyId); //当月利用者Eventモデル取得
            SynoTec.Model.Schedule.FreeMemo[] memos = RiyouEventProvider.GetFreeMemos('r', riyId, yyyyMM);
            // スケジュールがあれば、コピーを押下不可
            bool existChanged = evs.Length > 0;
            btnMonthCopy.Enabled = !existChanged && PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_month);
            peldevexCalendar.ResetAllCellDataByRiy(riyId, evs, memos);
        }

        /// <summary>
        /// 前月（翌月）ボタン押下処理
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            // Stepping back from day 1 stays on day 1; for example, 2015-01-01 becomes 2014-12-01.
            target = target.AddMonths(-1);
            peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            peldevexCalendar.SetYearMonth(target.Year, target.Month);

            // The month is reloaded only when a user is selected and the list is not empty.
            if (jump.SelectedIndex != -1 && riyList.SelectedIndex != -1 && riyList.Items.Count > 0)
            {
                riyList_SelectedIndexChanged(riyList, EventArgs.Empty);
            }
            // The delete-all visibility depends on target, so it is recomputed after each month
            // change.
            UpdateDeleteButton();

        }
        /// <summary>
        /// Mirrors button1_Click but steps one month forward.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            target = target.AddMonths(1);
            peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            peldevexCalendar.SetYearMonth(target.Year, target.Month);

            if (jump.SelectedIndex != -1 && riyList.SelectedIndex != -1 && riyList.Items.Count > 0)
            {
                riyList_SelectedIndexChanged(riyList, EventArgs.Empty);
            }
            UpdateDeleteButton();
        }

        /// <summary>
        /// スケジュール印刷ボタン押下処理
        /// </summary>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        private void PrintPreview()
        {
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1)
            {
                return;
            }

            int riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;

            // The current hide-helpers setting is saved, and the setting is turned on only while
            // Shift is held. The saved value is handed to the print form through org_hide_hlp.
            var org_hide_hlp = SkdBuilder.PrintSettings.UnDisplayHelpers;
            SkdBuilder.PrintSettings.UnDisplayHelpers = (Control.ModifierKeys & Keys.Shift) == Keys.Shift;

            // A single print form is reused and is recreated only after it has been disposed.
            if (prtForm == null || prtForm.IsDisposed)
            {
                prtForm = new PrtSchedule();
            }
            // 印刷ボタン押下でスケジュール表をプレビュー表示する

            //スケジュール印刷条件フォームを開く
            //印刷処理はフォーム内部でおこなう
            //OKボタンで印刷開始　キャンセルで閉じる
            prtForm.Show();
            prtForm.Activate();
            prtForm.org_hide_hlp = org_hide_hlp;
            prtForm.DoProcessMonthly(target.Year, target.Month, riyId,
                SkdUtil.ModeFlag.Riyou);
        }

        /// <summary>
        /// 月スケジュールコピーボタン押下処理
        /// </summary>
        private void btnMonthCopy_Click(object sender, EventArgs e)
        {
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1)
            {
                return;
            }

            var riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;
            // The handler stays detached while the copy dialog is open, and the calendar is
            // refreshed once after it closes.
            MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
            //月スケジュールコピー画面へ
            using (MthCopySelect frm = new MthCopySelect(target.Year, target.Month, riyId))
            {
                frm.ShowDialog();
            }
            MainMenu.ScdChangedEvent += HandleScdChangedEvent;
            RefreshCalendarView();
        }

        /// <summary>
        /// 月スケジュール全削除ボタン押下処理
        /// </summary>
        private void btnDelAll_Click(object sender, EventArgs e)
        {
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1)
            {
                return;
            }

            int riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;

            // Two confirmations are needed, and both default to Cancel through Button2.
            if (MessageBox.Show("スケジュール内容をすべて削除します。\r\nよろしいですか？", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                return;
            }

            if (MessageBox.Show("この操作は取り消しできません。", "確認",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel)
            {
                return;
            }

            // The handler is detached around the delete, then the view is refreshed once and the
            // edit flag is updated.
            MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
            VariousService.DeleteAllSkd(target.Year, target.Month, riyId);
            MainMenu.ScdChangedEvent += HandleScdChangedEvent;

            RefreshCalendarView();
            PeldevexUtil.UpdateEditFlagScd();
        }

        private void riyList_DrawItem(object sender, DrawItemEventArgs e)
        {
            // This is only called when the constructor switched riyList to owner-draw.
            PeldevexForm.SetItemColor(sender as ComboBox, e);
        }

        /// <summary>
        /// カレンダマウスダウンイベント処理
        /// </summary>
        private void peldevexCalendar_KCalendarCellMouseDown(object sender, KCalendarItemMouseDownEventArgs e)
        {
            // Focus is moved to the user list on every calendar click.
            riyList.Select();
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1) return;

            selectedItem = e;
            var riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;

            // For example, year 2015, month 4 and CellIndex 12 give 20150412. todayNum is built
            // the same way from DayIndex.
            var theDay = target.Year * 10000 + target.Month * 100 + e.CellIndex;

            var todayNum = target.Year * 10000 + target.Month * 100 + e.DayIndex;

            // ロール的にスケジュールが見れない場合は、終了
            if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only) == true) return;

            // セルが空いているかどうかは関係なく
            if (e.DayIndex == -1) // dd は -1 で作るので 
            {
                using (FreeMemoDlg form = new FreeMemoDlg('r', riyId, theDay, 0))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        RefreshCalendarView();
                    }
                }
                return;
            }

            // セルが空いていれば 
            if ((MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // 右クリックだった場合は、コンテキストメニューを表示する

                // コピーしていた利用者が同じであれば、貼り付けを有効にする
                toolStripPaste.Enabled = ScdRiyClip.riy == riyId;

                contextMenu2.Show(Cursor.Position);
                return;
            }
            else
            {
                // 左クリック

                // セルのクリックでスケジュール入力画面立ち上げ    
                using (ScSelectRiy scSelectRiy = new ScSelectRiy(
                    todayNum,
                    e.CellIndex,
                    riyId))
                {
                    // Left click opens entry for the cell, and the calendar is reloaded only when
                    // the dialog reports DataMod.
                    scSelectRiy.ShowDialog();

                    if (scSelectRiy.EndCode == FormResult.DataMod)
                    {
                        RefreshCalendarView();
                    }

                }
            }
        }

        /// <summary>
        /// セルのアイテム部分MouseDownイベント処理
        /// </summary>
        private void peldevexCalendar_KCalendarItemMouseDown(object sender, KCalendarItemMouseDownEventArgs e)
        {
            riyList.Select();
            if (jump.SelectedIndex == -1 || riyList.SelectedIndex == -1) return;

            selectedItem = e;
            var riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;
            var theDay = target.Year * 10000 + (target.Month * 100) + e.CellIndex;

            // ロール的にスケジュールが見れない場合は、終了
            if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only) == true)
            {
                // メモ以外ならば、編集不可の入力ページを見れるように
                if (e.KCalendarItem.IsMemo == false)
                {
                    using (ScInputRiyA scInput = new ScInputRiyA(e.KCalendarItem.RiyouEvent.id))
                    {
                        scInput.IsReadOnly = true;
                        scInput.ShowDialog();
                    }
                }
                return;
            }

            if (e.KCalendarItem.IsMemo)
            {
                // A memo item opens its memo dialog at the item's DayIndex, and the calendar is
                // reloaded on OK.
                using (FreeMemoDlg form = new FreeMemoDlg('r', riyId, theDay, e.DayIndex)) //e.DayIndex は0始まり
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        RefreshCalendarView();
                    }
                }
            }
            else
            {
                int evId = e.KCalendarItem.RiyouEvent.id;
                if ((MouseButtons & MouseButtons.Right) == MouseButtons.Right)
                {
                    // 右クリックだった場合は、コンテキストメニューを表示する

                    // 削除：提供記録がある場合は無効
                    toolStripDel.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule)
                    || PeldevexRoleManager.CurrentUserCan(KOps.delete_schedule_one) && RiyouEventEx.ExistsHlpNum(evId) == 0;

                    // ヘルパー編集は個別でおこなうので、表示にして制御をする
                    toolStripEditHlp.Enabled = PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper);

                    contextMenu1.Show(Cursor.Position);
                }
                else if ((MouseButtons & MouseButtons.Middle) == MouseButtons.Middle
                    && PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper))
                {
                    // 中ボタンの場合は、ヘルパー編集だったら画面を立ち上げる 
                    toolStripEditHlp_Click(this, EventArgs.Empty);
                }
                else
                {

                    // 左クリックだった場合は、編集画面へ
                    EditSchedule();
                }
            }
        }

        /// <summary>
        /// スケジュール編集
        /// </summary>
        private void EditSchedule()
        {

            // Edits the event stored in selectedItem, and the calendar is reloaded unless the form
            // ends with Invalid.
            using (ScInputRiyA scInputRiyA = new ScInputRiyA(
                    selectedItem.KCalendarItem.RiyouEvent.id))
            {
                scInputRiyA.ShowDialog();

                if (scInputRiyA.EndCode != FormResult.Invalid)
                {
                    RefreshCalendarView();
                }
            }
        }

        /// <summary>
        /// 右クリック_ヘルパー編集
        /// </summary>
        private void toolStripEditHlp_Click(object sender, EventArgs e)
        {
            // ヘルパー編集画面
            using (ScInputDok scInputDok = new ScInputDok(
                selectedItem.KCalendarItem.RiyouEvent.id))
            {
                scInputDok.ShowDialog();

                if (scInputDok.EndCode != FormResult.Invalid)
                {
                    RefreshCalendarView();
                }
            }
        }

        /// <summary>
        /// 右クリック_削除
        /// </summary>
        private void toolStripDel_Click(object sender, EventArgs e)
        {
            DialogResult delYesno = MessageBox.Show("スケジュールを削除してもよろしいですか？", "情報",
            MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);

            // Cancelならば抜ける
            if (delYesno == DialogResult.Cancel) return;

            // The event is loaded by id and deleted, then the calendar is reloaded.
            var emptyHelp = new RiyouEventEx(selectedItem.KCalendarItem.RiyouEvent.id);
            emptyHelp.Delete();

            RefreshCalendarView();
        }


        private void toolStripCopy_Click(object sender, EventArgs e)
        {
            // Stores the event model, its user, and the first attending helper's id, or 0 when
            // attend is empty. Paste uses these values later, possibly after the view has moved to
            // another month.
            var revId = selectedItem.KCalendarItem.RiyouEvent.id;
            var riyouId = selectedItem.KCalendarItem.RiyouEvent.riy;
            int helpId = 0;
            if (selectedItem.KCalendarItem.RiyouEvent.attend.Length > 0)
            {
                helpId = selectedItem.KCalendarItem.RiyouEvent.attend[0].hlp;
            }
            ScdRiyClip.model = new RiyouEventEx(revId);
            ScdRiyClip.riy = riyouId;
            ScdRiyClip.hlp = helpId;
        }

        private void toolStripPaste_Click(object sender, EventArgs e)
        {
            // The target day comes from the clicked cell's DayIndex, for example 2015, 4 and 20
            // giving 20150420.
            int theDay = target.Year * 10000 + (target.Month * 100) + selectedItem.DayIndex;
            var model = ScdRiyClip.model;
            var ret = model.CopyToR(theDay, ScdRiyClip.hlp);
            // DoubleBooking and ExpiredService show a message; RemovedHelper reports helpers removed because of
            // overlaps. The calendar is reloaded in every case.
            if (ret == CopyState.DoubleBooking)
            {
                MessageDlg.ShowBox("前後のスケジュールとのブッキングがあります。", "かいすけ");
            }
            else if (ret == CopyState.ExpiredService)
            {
                MessageDlg.ShowBox("期限切れのサービスのため貼り付けできません。", "かいすけ");
            }
            else if (ret == CopyState.RemovedHelper)
            {
                MessageBox.Show($"他スケジュールとブッキングのあったヘルパー\r\n{model.HlpResetNames}の{model.HlpResetNum}名をリセットしました。",
                    "かいすけ");
            }
            RefreshCalendarView();
        }

        private void toolStripHistory_Click(object sender, EventArgs e)
        {
            HistoryMenu frm = new HistoryMenu(selectedItem.KCalendarItem.RiyouEvent.id);
            frm.Show();
        }

        private void toolStripDayHistory_Click(object sender, EventArgs e)
        {
            // Both context menus share this handler, which uses the day of the last clicked cell
            // and the selected user.
            int theDay = target.Year * 10000 + (target.Month * 100) + selectedItem.DayIndex;
            var riyId = riyous[jump.SelectedIndex][riyList.SelectedIndex].id;
            HistoryMenu frm = new HistoryMenu(theDay, riyId, true);
            frm.Show();
        }

        /// <summary>
        /// ふりわけComboBox LeaveEvent
        /// </summary>
        private void jump_Leave(object sender, EventArgs e)
        {
            // Comboboxから離れた時点で、やっぱり現在選択されているもので確定するべき
            if (!PeldevexForm.SearchSetRiyou(jump, riyList, riyous, true))
            {
                // Leaving a combo confirms the selection in the same way Enter does.
                riyList.Text = "利用者無し";
            }
        }

        /// <summary>
        /// 利用者リストComboBox LeaveEvent
        /// </summary>
        private void riyList_Leave(object sender, EventArgs e)
        {
            // Comboboxから離れた時点で、やっぱり現在選択されているもので確定するべき
            if (!PeldevexForm.SearchSetRiyou(jump, riyList, riyous, false))
            {
                riyList.Text = "利用者無し";
            }
        }
        
        /// <summary>
        /// Enter入力時はビープ音を殺す
        /// </summary>
        private void list_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only the beep is suppressed here; the search for Enter runs in ScdRiyou2_KeyDown,
            // which sees the key first because KeyPreview is on.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
        }
    }
}
