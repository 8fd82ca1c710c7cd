/*
 * Shows one month of visit schedules in a calendar and lets the user pick whose schedule to view,
 * edit, copy, paste or print. The jump combo picks the view: index 0 lists other-service
 * recipients, index 1 shows visits with no carer set, and index 2 onward picks a carer group whose
 * members fill the second combo. Changing either combo, paging the month or a schedule-changed
 * event funnels into reloading the calendar cells for the current target month. Mouse clicks on
 * calendar cells and items open the matching dialog or context menu. The menus act on the item or
 * cell stored by the last click.
 */
namespace Peldevex
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using SynoTec;
    using SynoTec.Domain;
    using SynoTec.Model.Schedule;
    using SynoTec.Model.User;
    using SynoTec.Util;
    using SynoTec.View;

    /// <summary>
    /// Form for one month of carer schedules. Both combos and the calendar are built in
    /// InitializeComponent, and the data arrays are filled in Load, so the event handlers assume
    /// Load has already run.
    /// </summary>
    public class ScdHelper2 : Form
    {
        /// <summary>
        /// First day of the month on display; the month buttons move it and every ym or ymd key is
        /// built from it.
        /// </summary>
        DateTime target;
        /// <summary>
        /// Carer lists, one per jump entry from index 2 onward, so helpers[jump.SelectedIndex -
        /// 2][hlpList.SelectedIndex] is the carer picked in the combos.
        /// </summary>
        List<Helper>[] helpers;
        /// <summary>
        /// Other-service recipients, in the same order as the names InitViewOther puts into
        /// hlpList, so a list index doubles as an index into this array.
        /// </summary>
        Riyou[] others;
        /// <summary>
        /// Arguments of the last calendar mouse-down, read later by the context menu handlers to
        /// know which item or day they act on.
        /// </summary>
        KCalendarItemMouseDownEventArgs selectedItem;
        /// <summary>
        /// Print preview window, kept so that later previews reuse it until it is disposed.
        /// </summary>
        PrtSchedule prtForm;

        /// <summary> 
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows フォーム デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.jump = new System.Windows.Forms.ComboBox();
            this.hlpList = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextTotal = new System.Windows.Forms.RichTextBox();
            this.peldevexCalendar = new SynoTec.PeldevexCalendarHlp();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripHlpDel = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripDayHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripDayHistory2 = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1.SuspendLayout();
            this.contextMenu1.SuspendLayout();
            this.contextMenu2.SuspendLayout();
            this.SuspendLayout();
            // 
            // jump
            // 
            this.jump.FormattingEnabled = true;
            this.jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.jump.Items.AddRange(new object[] {
            "その他",
            "未設定",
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
            this.jump.Location = new System.Drawing.Point(3, 3);
            this.jump.Name = "jump";
            this.jump.Size = new System.Drawing.Size(75, 20);
            this.jump.TabIndex = 0;
            this.jump.SelectedIndexChanged += new System.EventHandler(this.jump_SelectedIndexChanged);
            this.jump.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.list_KeyPress);
            this.jump.Leave += new System.EventHandler(this.jump_Leave);
            // 
            // hlpList
            // 
            this.hlpList.FormattingEnabled = true;
            this.hlpList.Location = new System.Drawing.Point(84, 3);
            this.hlpList.Name = "hlpList";
            this.hlpList.Size = new System.Drawing.Size(121, 20);
            this.hlpList.TabIndex = 1;
            this.hlpList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.hlpList_DrawItem);
            this.hlpList.SelectedIndexChanged += new System.EventHandler(this.hlpList_SelectedIndexChanged);
            this.hlpList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.list_KeyPress);
            this.hlpList.Leave += new System.EventHandler(this.hlpList_Leave);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(211, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "≪前月";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(274, 1);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(57, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "翌月≫";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(375, 1);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(121, 23);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "印刷確認 (F2)";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Location = new System.Drawing.Point(0, 26);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(87, 12);
            this.labelTitle.TabIndex = 5;
            this.labelTitle.Text = "平成 27 年 4 月";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.richTextTotal);
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(500, 18);
            this.panel1.TabIndex = 6;
            // 
            // richTextTotal
            // 
            this.richTextTotal.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextTotal.HideSelection = false;
            this.richTextTotal.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.richTextTotal.Location = new System.Drawing.Point(2, 2);
            this.richTextTotal.Multiline = false;
            this.richTextTotal.Name = "richTextTotal";
            this.richTextTotal.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.None;
            this.richTextTotal.Size = new System.Drawing.Size(200, 14);
            this.richTextTotal.TabIndex = 0;
            this.richTextTotal.TabStop = false;
            this.richTextTotal.Text = "";
            // 
            // peldevexCalendar
            // 
            this.peldevexCalendar.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.peldevexCalendar.DisplayTitle = this.labelTitle;
            this.peldevexCalendar.DisplayTotal = this.richTextTotal;
            this.peldevexCalendar.Location = new System.Drawing.Point(0, 58);
            this.peldevexCalendar.Name = "peldevexCalendar";
            this.peldevexCalendar.Size = new System.Drawing.Size(884, 503);
            this.peldevexCalendar.TabIndex = 7;
            this.peldevexCalendar.TabStop = false;
            this.peldevexCalendar.KCalendarItemMouseDown += new System.EventHandler<SynoTec.KCalendarItemMouseDownEventArgs>(this.peldevexCalendar_KCalendarItemMouseDown);
            this.peldevexCalendar.KCalendarCellMouseDown += new System.EventHandler<SynoTec.KCalendarItemMouseDownEventArgs>(this.peldevexCalendar_KCalendarCellMouseDown);
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripEdit,
            this.toolStripCopy,
            this.toolStripSeparator1,
            this.toolStripHlpDel,
            this.toolStripSeparator2,
            this.toolStripHistory,
            this.toolStripDayHistory});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size(182, 126);
            // 
            // toolStripEdit
            // 
            this.toolStripEdit.Name = "toolStripEdit";
            this.toolStripEdit.Size = new System.Drawing.Size(181, 22);
            this.toolStripEdit.Text = "スケジュール編集(&O)";
            this.toolStripEdit.Click += new System.EventHandler(this.toolStripEdit_Click);
            // 
            // toolStripCopy
            // 
            this.toolStripCopy.Name = "toolStripCopy";
            this.toolStripCopy.Size = new System.Drawing.Size(181, 22);
            this.toolStripCopy.Text = "コピー(&C)";
            this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripHlpDel
            // 
            this.toolStripHlpDel.Name = "toolStripHlpDel";
            this.toolStripHlpDel.Size = new System.Drawing.Size(181, 22);
            this.toolStripHlpDel.Text = "ヘルパー割当解除(&D)";
            this.toolStripHlpDel.Click += new System.EventHandler(this.toolStripHlpDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // toolStripHistory
            // 
            this.toolStripHistory.Name = "toolStripHistory";
            this.toolStripHistory.Size = new System.Drawing.Size(181, 22);
            this.toolStripHistory.Text = "変更履歴(&M)";
            this.toolStripHistory.Click += new System.EventHandler(this.toolStripHistory_Click);
            // 
            // toolStripDayHistory
            // 
            this.toolStripDayHistory.Name = "toolStripDayHistory";
            this.toolStripDayHistory.Size = new System.Drawing.Size(181, 22);
            this.toolStripDayHistory.Text = "該当日履歴(&H)";
            this.toolStripDayHistory.Click += new System.EventHandler(this.toolStripDayHistory_Click);
            // 
            // contextMenu2
            // 
            this.contextMenu2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPaste,
            this.toolStripSeparator3,
            this.toolStripDayHistory2});
            this.contextMenu2.Name = "contextMenu2";
            this.contextMenu2.Size = new System.Drawing.Size(154, 54);
            // 
            // toolStripPaste
            // 
            this.toolStripPaste.Name = "toolStripPaste";
            this.toolStripPaste.Size = new System.Drawing.Size(153, 22);
            this.toolStripPaste.Text = "貼り付け(&P)";
            this.toolStripPaste.Click += new System.EventHandler(this.toolStripPaste_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(150, 6);
            // 
            // toolStripDayHistory2
            // 
            this.toolStripDayHistory2.Name = "toolStripDayHistory2";
            this.toolStripDayHistory2.Size = new System.Drawing.Size(153, 22);
            this.toolStripDayHistory2.Text = "該当日履歴(&H)";
            this.toolStripDayHistory2.Click += new System.EventHandler(this.toolStripDayHistory_Click);
            // 
            // ScdHelper2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.peldevexCalendar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.hlpList);
            this.Controls.Add(this.jump);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.KeyPreview = true;
            this.Name = "ScdHelper2";
            this.Text = "ヘルパースケジュール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScdHelper2_FormClosed);
            this.Load += new System.EventHandler(this.ScdHelper2_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScdHelper2_KeyDown);
            this.panel1.ResumeLayout(false);
            this.contextMenu1.ResumeLayout(false);
            this.contextMenu2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ComboBox jump;
        private System.Windows.Forms.ComboBox hlpList;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox richTextTotal;
        private SynoTec.PeldevexCalendarHlp peldevexCalendar;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem toolStripEdit;
        private System.Windows.Forms.ToolStripMenuItem toolStripCopy;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripHlpDel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripHistory;
        private System.Windows.Forms.ToolStripMenuItem toolStripDayHistory;
        private System.Windows.Forms.ContextMenuStrip contextMenu2;
        private System.Windows.Forms.ToolStripMenuItem toolStripPaste;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem toolStripDayHistory2;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container, which owns both context menus.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// ヘルパースケジュール 画面
        /// </summary>
        public ScdHelper2(int y, int m)
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
            PeldevexForm.InitPeldevexScd(this);

            // Puts the focus on the carer combo as soon as the form is built.
            hlpList.Select();
            
            // Always day 1, so that AddMonths in the month buttons never has to clamp a day that
            // is missing in a shorter month.
            this.target = new DateTime(y, m, 1);

            // The separators are disabled so they cannot be picked as menu items.
            toolStripSeparator1.Enabled = false;
            toolStripSeparator2.Enabled = false;
            toolStripSeparator3.Enabled = false;

            // History items are shown only when logging is on and the user holds both manage_helper_schedule
            // and view_past_schedule.
            if (!PeldevexUtil.peldevex_config2.EnableLog || !PeldevexRoleManager.CurrentUserCan(KOps.manage_helper_schedule) || !PeldevexRoleManager.CurrentUserCan(KOps.view_past_schedule))
            {
                toolStripSeparator2.Visible = false;
                toolStripSeparator3.Visible = false;
                toolStripHistory.Visible = false;
                toolStripDayHistory.Visible = false;
                toolStripDayHistory2.Visible = false;
            }

            // The carer combo only raises DrawItem, and so only reaches hlpList_DrawItem, when it
            // is owner-drawn.
            if (PeldevexUtil.peldevex_config2.NameBack)
            {
                this.hlpList.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            }

            // Subscribes to a static event, so the form stays referenced until
            // ScdHelper2_FormClosed unsubscribes it.
            MainMenu.ScdChangedEvent += HandleScdChangedEvent;
        }
        
        /// <summary>
        /// Lock object that serialises RefreshCalendarView calls.
        /// </summary>
        private object syncObject = new object();
        
        void HandleScdChangedEvent(object sender, EventArgs e)
        {
        	// Any schedule change reported through MainMenu reloads this form's calendar.
        	RefreshCalendarView();
        }
        
        private void RefreshCalendarView()
        {
        	// The handler is detached while the reload runs, so that a ScdChangedEvent raised by
        	// code it calls does not call back into this method. It is attached again afterwards.
        	// Index 1 goes through the jump handler, because in that view hlpList is empty and the
        	// list handler would return at once.
        	lock (syncObject) {
        		MainMenu.ScdChangedEvent -= HandleScdChangedEvent;
                if (this.jump.SelectedIndex == 1) {
                    this.jump_SelectedIndexChanged(this, EventArgs.Empty);
                } else {
                    this.hlpList_SelectedIndexChanged(this, EventArgs.Empty);
                }
                MainMenu.ScdChangedEvent += HandleScdChangedEvent;
			}
        }

        private void ScdHelper2_Load(object sender, EventArgs e)
        {
            // Holidays are set before the year and month, so that the calendar already has them
            // for the month it lays out.
            this.peldevexCalendar.ToPaintBgColor = PeldevexUtil.peldevex_config2.SatSunBack;

            this.peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            this.peldevexCalendar.SetYearMonth(target.Year, target.Month);

            // Must run before jump.SelectedIndex is set below, because the selection handlers
            // index into helpers.
            this.helpers = PeldevexForm.InitHlpCombo(this.hlpList);
            this.others = RiyouEx.GetHelperOthers();

            // Setting the index raises SelectedIndexChanged, so the form opens on the no-carer
            // view for the month.
            jump.SelectedIndex = 1;
            if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only))
            {
                // Users limited to their own schedule are moved to their own entry, and both
                // combos are then disabled so that they cannot switch to another carer.
                PeldevexForm.SetJumpAndList(jump, hlpList, helpers, LoginHelper.id, 2, false);
                jump.Enabled = false;
                hlpList.Enabled = false;
            }
        }

        private void ScdHelper2_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Undoes the subscription made in the constructor. The print preview is closed with
            // this form only if it is still alive.
            MainMenu.ScdChangedEvent -= HandleScdChangedEvent;

            if (this.prtForm != null && !this.prtForm.IsDisposed)
            {
                this.prtForm.Close();
            }
        }

        /// <summary>
        /// ヘルパーとしてログインしたときにヘルパーを選択するためのメソッド
        /// </summary>
        public void SetHlpListIndex(int id)
        {
            // Public entry for selecting a carer by id. It reads helpers, so it only works after
            // Load has filled that array.
            PeldevexForm.SetJumpAndList(jump, hlpList, helpers, id, 2, false);
            hlpList.SelectAll();
        }

        private void ScdHelper2_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so this handler sees keys before the focused control does.
            if (e.KeyCode == Keys.F2)
            {
                this.PrintPreview();
            }

            if (e.KeyCode == Keys.Return)
            {
                // Enter in the jump combo searches with its text. On success the focus moves to
                // the carer combo; on failure the text stays selected for retyping.
                if (this.ActiveControl.Name == jump.Name)
                {
                    if (!PeldevexForm.SearchSetHelperScd(jump, hlpList, helpers, true))
                    {
                        jump.SelectAll();
                        hlpList.Text = "ヘルパー無し";
                        return;
                    }
                    hlpList.Focus();
                    return;
                }

                if (this.ActiveControl.Name == hlpList.Name)
                {
                    // Enter in the carer combo searches with its text and keeps the focus there,
                    // either way.
                    if (!PeldevexForm.SearchSetHelperScd(jump, hlpList, helpers, false))
                    {
                        hlpList.Text = "ヘルパー無し";
                    }
                    hlpList.SelectAll();
                    return;
                }
            }
            else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
            {

                // Up and Down cycle the entries in either combo. e.Handled takes the value
                // returned, so the default combo behaviour runs only when the cycle is not
                // applied.
                if (this.ActiveControl.Name == jump.Name)
                {
                    e.Handled = PeldevexForm.CycleJump(jump, (e.KeyCode == Keys.Up));
                    return;
                }

                if (this.ActiveControl.Name == hlpList.Name)
                {
                    e.Handled = PeldevexForm.CycleList(jump, hlpList, (e.KeyCode == Keys.Up));
                    return;
                }
            }
            else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
            {
                // Left and Right move the focus to the previous or next tab stop, wrapping around,
                // with Right going forward.
                this.SelectNextControl(this.ActiveControl, (e.KeyCode == Keys.Right), true, true, true);
            }
        }

        private void jump_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Index 0 is the other-service view, index 1 the no-carer view, and every higher index
            // is a carer group.
            switch (jump.SelectedIndex)
            {
                case 0: InitViewOther(); break;
                case 1: InitViewNoHelper(); break;
                default: InitViewHelper(); break;
            }
        }

        /// <summary>
        /// ﾍﾙﾊﾟ未設定の場合の初期化
        /// </summary>
        private void InitViewNoHelper()
        {
            // Open menus are closed because their target item is about to go away.
            contextMenu1.Close();
            contextMenu2.Close();

            // This view has no list entries, so only the placeholder text is shown.
            hlpList.Items.Clear();
            hlpList.Text = "ﾍﾙﾊﾟ未設定の一覧";

            // ym is year*100+month, e.g. April 2015 gives 201504.
            RiyouEvent[] rEvents = RiyouEventProvider.GetMthNotSetRiyouEvents(target.Year * 100 + target.Month);
            this.peldevexCalendar.ResetAllCellDataByHlp(rEvents);
        }

        /// <summary>
        /// その他を選択した場合の初期化
        /// </summary>
        private void InitViewOther()
        {
            hlpList.BeginUpdate();
            hlpList.Items.Clear();
            // Adds names in array order, keeping the list index equal to the index into others.
            foreach (Riyou r in this.others)
            {
                hlpList.Items.Add(r.name1);
            }
            hlpList.EndUpdate();
            // Selecting the first recipient raises hlpList_SelectedIndexChanged, which loads that
            // recipient's month. With no recipients the calendar is cleared instead.
            if (hlpList.Items.Count > 0) hlpList.SelectedIndex = 0;
            else this.peldevexCalendar.RemoveAllCellData();
        }

        /// <summary>
        /// ヘルパー全、あ-わを選択した場合の初期化
        /// </summary>
        private void InitViewHelper()
        {
            // The calendar is cleared when JumpHelperScd reports false, so no earlier carer's
            // entries stay on show.
            if (!PeldevexForm.JumpHelperScd(jump, hlpList, helpers, 2))
            {
                this.peldevexCalendar.RemoveAllCellData();
            }
        }

        private void hlpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Open menus are closed because the calendar is about to be reloaded.
            contextMenu1.Close();
            contextMenu2.Close();

            // Nothing loads until both combos have a selection. In the no-carer view the list is
            // cleared, so this return always applies there.
            if (jump.SelectedIndex == -1 || hlpList.SelectedIndex == -1) return;

            // e.g. April 2015 gives 201504.
            int ym = target.Year * 100 + target.Month;

            if (jump.SelectedIndex == 0)
            {
                InitViewOther(ym);
            }
            else
            {
                // Every jump index other than 0 reaches this point only with a carer selected,
                // which makes the helpers lookup valid.
                InitViewHelper(ym);
            }
        }

        /// <summary>
        /// 利用者ごとのスケジュール情報を表示する
        /// </summary>
        /// <param name="ym">年月(YYYYMM)</param>
        private void InitViewOther(int ym)
        {
            // Valid because hlpList holds the names of others in the same order.
            int riy = this.others[hlpList.SelectedIndex].id;

            RiyouEvent[] rEvents = RiyouEventProvider.GetMthRiyouEventsByR(ym, riy);

            this.peldevexCalendar.ResetAllCellDataByOth(rEvents);
        }

        /// <summary>
        /// ﾍﾙﾊﾟｰのｽｹｼﾞｭｰﾙを表示する
        /// </summary>
        /// <param name="ym">年月(YYYYMM)</param>
        private void InitViewHelper(int ym)
        {
            // Uses jump index minus 2 because the first two jump entries have no carer group.
            int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;

            RiyouEvent[] rEvents = RiyouEventProvider.GetMthRiyouEventsByH(ym, hlp);

            // 'h' requests the free memos kept for a carer, which are shown with the events.
            SynoTec.Model.Schedule.FreeMemo[] memos = RiyouEventProvider.GetFreeMemos('h', hlp, ym);

            this.peldevexCalendar.ResetAllCellDataByHlp(rEvents, memos);
        }

        /// <summary>
        /// Raised for a click on a cell's empty area, as opposed to an item in it. selectedItem is
        /// stored before any permission check, so the menus always see the latest click.
        /// </summary>
        private void peldevexCalendar_KCalendarCellMouseDown(object sender, KCalendarItemMouseDownEventArgs e)
        {
            hlpList.Select();
            if (jump.SelectedIndex == -1) return;
            selectedItem = e;

            switch (jump.SelectedIndex)
            {
                // The other-service and carer views need a list selection, but the no-carer view
                // has no list to select from.
                case 0: if (hlpList.SelectedIndex != -1) SelectedInOtherN(e); break;
                case 1: SelectedInNoHelperN(e); break;
                default: if (hlpList.SelectedIndex != -1) SelectedInHelperN(e); break;
            }
        }

        /// <summary>
        /// Raised for a click on a schedule item; it dispatches to the same three views as the cell
        /// handler.
        /// </summary>
        private void peldevexCalendar_KCalendarItemMouseDown(object sender, KCalendarItemMouseDownEventArgs e)
        {
            hlpList.Select();
            if (jump.SelectedIndex == -1) return;
            selectedItem = e;

            switch (jump.SelectedIndex)
            {
                case 0: if (hlpList.SelectedIndex != -1) SelectedInOther(e); break;
                case 1: SelectedInNoHelper(e); break;
                default: if (hlpList.SelectedIndex != -1) SelectedInHelper(e); break;
            }
        }

        #region ﾍﾙﾊﾟ未設定の一覧

        private void SelectedInNoHelperN(KCalendarItemMouseDownEventArgs itm)
        {
            // Without edit_schedule_helper the click does nothing. DayIndex -1 is returned on as
            // well, since the dialog below needs a day.
            if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper)) return;
            if (itm.DayIndex == -1) return;
            
            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // Pasting is offered only when the clipboard holds an entry copied from this same
                // no-carer view; the rule is riy non-zero and jump 1.
                this.toolStripPaste.Enabled = (ScdHlpClip.riy != 0 && ScdHlpClip.jump == 1);
                contextMenu2.Show(Cursor.Position);
                return;
            }

            int sid = 0;

            // A day with no entries has nothing to pick, so no dialog is opened.
            if (peldevexCalendar.GetCellDataNum(itm.CellIndex) == 0) return;

            using (ScSelectNoHlp sl = new ScSelectNoHlp(target.Year, target.Month, itm.DayIndex))
            {
                sl.ShowDialog();
                // The dialog reports the picked schedule id, and only a positive id is opened for
                // carer entry.
                sid = sl.SelectedScdID;
            }

            if (sid > 0)
            {
                this.EditHlp(sid);
            }

            return;
        }

        private void SelectedInNoHelper(KCalendarItemMouseDownEventArgs itm)
        {
            if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper)) return;
            
            // Id of the clicked schedule entry, passed to EditHlp on a plain left click.
            int seq = itm.KCalendarItem.RiyouEvent.id;

            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // Copy and edit are offered. Removing a carer is disabled because entries in this
                // view have no carer.
                toolStripCopy.Enabled = true;
                toolStripEdit.Enabled = true;
                toolStripHlpDel.Enabled = false;
                contextMenu1.Show(Cursor.Position);
            }
            else
            {
            	if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
        		{
            		// Middle click opens the general schedule editor through the menu handler,
            		// which reads selectedItem.
            		toolStripEdit_Click(this, EventArgs.Empty);
        		}
            	else {
                	EditHlp(seq);
            	}
            }
        }

        #endregion

        #region ﾍﾙﾊﾟｰ全・あ-わ

        private void SelectedInOtherN(KCalendarItemMouseDownEventArgs itm)
        {
            // Without edit_schedule_other the click does nothing, and DayIndex -1 is returned on
            // too.
            if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_other)) return;
            if (itm.DayIndex == -1) return;

            // ymd is year*10000+month*100+day, e.g. 2015, 4 and day 7 give 20150407.
            int ymd = target.Year * 10000 + target.Month * 100 + itm.DayIndex;

            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // Pasting needs an entry copied from the other-service view for the same list
                // position, i.e. the same recipient.
                this.toolStripPaste.Enabled = (ScdHlpClip.riy != 0 && ScdHlpClip.jump == 0 && ScdHlpClip.list == hlpList.SelectedIndex);
                contextMenu2.Show(Cursor.Position);
                return;
            }

            using (ScSelectOth sl = new ScSelectOth(ymd, this.others[hlpList.SelectedIndex].id))
            {
                sl.ShowDialog();
                // The calendar is reloaded only when the dialog reports changed data.
                if (sl.EndCode == FormResult.DataMod)
                {
                    this.RefreshCalendarView();
                }
            }

            return;
        }

        private void SelectedInOther(KCalendarItemMouseDownEventArgs itm)
        {
            if (!PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_other)) return;
            
            int seq = itm.KCalendarItem.RiyouEvent.id;
            int ymd = target.Year * 10000 + target.Month * 100 + itm.DayIndex;

            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // Only copy is offered for other-service entries; edit and carer removal stay
                // disabled.
                toolStripCopy.Enabled = true;
                toolStripEdit.Enabled = false;
                toolStripHlpDel.Enabled = false;
                contextMenu1.Show(Cursor.Position);
                return;
            }

            using (SpScdRegs reg = new SpScdRegs(ymd, seq))
            {
                reg.ShowDialog();
                // Any result other than Invalid counts as a possible change and reloads the
                // calendar.
                if (reg.EndCode != FormResult.Invalid)
                {
                    this.RefreshCalendarView();
                }
            }
        }

        #endregion

        #region ﾍﾙﾊﾟｰ個人

        private void SelectedInHelperN(KCalendarItemMouseDownEventArgs itm)
        {
            // Owner-only users may act only on their own schedule, and read-only users may not act
            // at all.
            int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
            if ((PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only) && LoginHelper.id != hlp) ||
                (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only))) return;
            
            int ymd = target.Year * 10000 + target.Month * 100 + itm.DayIndex;
            // Same layout as ymd but with the grid cell index in place of the day, so the key also
            // exists for cells that are not days of the month.
            int cell = target.Year * 10000 + target.Month * 100 + itm.CellIndex;
            // A cell without a day opens the free memo for that cell, with day 0.
            if (itm.DayIndex == -1)
            {
                using (FreeMemoDlg memo = new FreeMemoDlg('h', hlp, cell, 0))
                {
                    if (memo.ShowDialog() == DialogResult.OK)
                    {
                        this.RefreshCalendarView();
                    }
                }
                return;
            }
            
            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // Pasting needs a copied entry that is either an other-service entry or was copied
                // from this same carer.
                toolStripPaste.Enabled = (ScdHlpClip.riy != 0 &&
                                          (PeldevexCache.GetRiyouByID(ScdHlpClip.riy).IsSpScd() || ScdHlpClip.hlp == hlp));
                contextMenu2.Show(Cursor.Position);
                return;
            }
            
            // Opens the day's picker for this carer, and reloads only on changed data.
            using (ScSelectHlp sl = new ScSelectHlp(ymd, itm.CellIndex, hlp))
            {
                sl.ShowDialog();
                if (sl.EndCode == FormResult.DataMod)
                {
                    this.RefreshCalendarView();
                }
            }
        }

        private void SelectedInHelper(KCalendarItemMouseDownEventArgs itm)
        {
            /* 読み取り専用なら抜ける */
            int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
            if ((PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only) && LoginHelper.id != hlp) ||
                (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only))) return;

            /* 日付関連はﾕﾆｰｸな値なので算出しておく */
            int ymd = target.Year * 10000 + target.Month * 100 + itm.DayIndex;
            int cell = target.Year * 10000 + target.Month * 100 + itm.CellIndex;

            // Memo items open the memo dialog keyed by cell and day, not a schedule editor.
            if (itm.KCalendarItem.IsMemo)
            {
                using (FreeMemoDlg memo = new FreeMemoDlg('h', hlp, cell, itm.DayIndex))
                {
                    if (memo.ShowDialog() == DialogResult.OK)
                    {
                        this.RefreshCalendarView();
                    }
                }
                return;
            }

            int seq = itm.KCalendarItem.RiyouEvent.id;
            int riy = itm.KCalendarItem.RiyouEvent.riy;

            if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
            {
                // With manage_copy_schedule, edit and carer removal are always enabled, while copy
                // keeps its last Enabled state.
                if (!PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_schedule))
                {
                    // Without manage_copy_schedule, only other-service entries can be copied. Editing is
                    // also allowed when the user has no group or owns the visit's service.
                    // Removing a carer is never allowed in that case.
                    toolStripCopy.Enabled = PeldevexCache.GetRiyouByID(riy).IsSpScd();
                    toolStripEdit.Enabled = PeldevexCache.GetRiyouByID(riy).IsSpScd() ||
                        LoginHelper.grp == null ||
                        PeldevexRoleManager.GetOwnerRiyous().Any(m => m == riy);
                    toolStripHlpDel.Enabled = false;
                }
                else
                {
                    toolStripEdit.Enabled = true;
                    toolStripHlpDel.Enabled = true;
                }
                contextMenu1.Show(Cursor.Position);
                return;
            }

            // Other-service entries open their own editor. Other entries open the carer entry
            // dialog on a left click, or the general editor on a middle click.
            if (PeldevexCache.GetRiyouByID(riy).IsSpScd())
            {
                using (SpScdReg reg = new SpScdReg(ymd, hlp, seq))
                {
                    reg.ShowDialog();
                    if (reg.EndCode != FormResult.Invalid)
                    {
                        this.RefreshCalendarView();
                    }
                }
            }
            else
            {
            	if ((Control.MouseButtons & MouseButtons.Middle) == MouseButtons.Middle)
        		{
    				toolStripEdit_Click(this, EventArgs.Empty);
        		}
            	else {
	                using (ScInputHlp inp = new ScInputHlp(seq, hlp))
	                {
	                    inp.ShowDialog();
	                    if (inp.EndCode != FormResult.Invalid)
	                    {
	                        this.RefreshCalendarView();
	                    }
	                }
            	}
            }
        }

        #endregion

        /// <summary>
        /// Opens carer entry for the schedule with id scd, and reloads only when the dialog reports
        /// changed data.
        /// </summary>
        private void EditHlp(int scd)
        {
            using (ScInputDok inps = new ScInputDok(scd))
            {
                inps.ShowDialog();
                if (inps.EndCode == FormResult.DataMod)
                {
                    this.RefreshCalendarView();
                }
            }
        }

        #region コンテキストメニュー "スケジュール編集"

        private void toolStripEdit_Click(object sender, EventArgs e)
        {
            // Acts on the item of the last click. Other-service entries open the editor that takes
            // the date and the current carer; other entries open the general schedule editor.
            int scdid = selectedItem.KCalendarItem.RiyouEvent.id;
            if (PeldevexCache.GetRiyouByID(selectedItem.KCalendarItem.RiyouEvent.riy).IsSpScd())
            {
                int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
                // The date key is year*10000+month*100+day from the stored click.
                using (SpScdReg reg = new SpScdReg(target.Year * 10000 + target.Month * 100 + selectedItem.DayIndex, hlp, scdid))
                {
                    reg.ShowDialog();
                    if (reg.EndCode != FormResult.Invalid)
                    {
                        this.RefreshCalendarView();
                    }
                }
            }
            else
            {
                using (ScInputRiyA inp = new ScInputRiyA(scdid))
                {
                    inp.ShowDialog();
                    if (inp.EndCode != FormResult.Invalid)
                    {
                        this.RefreshCalendarView();
                    }
                }
            }
        }

        #endregion

        #region コンテキストメニュー "ヘルパー割当解除"

        /// <summary>
        /// Removes the current carer from the clicked entry. The carer comes from the combos, so
        /// this only works in a carer view.
        /// </summary>
        private void toolStripHlpDel_Click(object sender, EventArgs e)
        {
            /* アイテム取得 */
            int scdid = selectedItem.KCalendarItem.RiyouEvent.id;
            int riy = selectedItem.KCalendarItem.RiyouEvent.riy;
            int chlp = this.helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;

            RiyouEventEx rEventEx = new RiyouEventEx(scdid);
            // Other-service entries go through DeleteHelperOther, which returns before the generic
            // removal and Save below.
            if (PeldevexCache.GetRiyouByID(riy).IsSpScd())
            {
                rEventEx.DeleteHelperOther(chlp);
                RefreshCalendarView();
                return;
            }

            // Removes every attendance row for this carer, including duplicates, and then saves
            // the entry.
            rEventEx.AttendHelpers.RemoveAll(x => x.hlp == chlp);
            
            rEventEx.Save();
            
            RefreshCalendarView();
        }

        #endregion

        #region コンテキストメニュー "コピー"

        /// <summary>
        /// Fills the static ScdHlpClip, so the clipboard outlives this form and is shared by every
        /// instance. The paste checks compare against the view and list position stored here.
        /// </summary>
        private void toolStripCopy_Click(object sender, EventArgs e)
        {
            int scdid = selectedItem.KCalendarItem.RiyouEvent.id;
            int riy = selectedItem.KCalendarItem.RiyouEvent.riy;
            int hlp = 0;
            // hlp stays 0 outside the carer views, because those have no carer selected.
            if (jump.SelectedIndex > 1)
            {
                hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
            }

            ScdHlpClip.jump = jump.SelectedIndex;
            ScdHlpClip.list = hlpList.SelectedIndex;
            // A RiyouEventEx is built for the copied id at copy time, and paste later works from
            // this object.
            ScdHlpClip.model = new RiyouEventEx(scdid);
            ScdHlpClip.riy = riy;       //貼り付け抑止用
            ScdHlpClip.hlp = hlp;       //貼り付け抑止用
        }

        private void toolStripPaste_Click(object sender, EventArgs e)
        {
            // Target date from the last cell click, e.g. 2015, 4 and day 7 give 20150407.
            int sday = target.Year * 10000 + target.Month * 100 + selectedItem.DayIndex;
            RiyouEventEx rEvent = ScdHlpClip.model;
            CopyState cs;
            // The copy method is picked by view. The carer view passes the current carer, the
            // no-carer view uses CopyToR with 1, and the other-service view uses CopyToH with only
            // a date.
            switch (jump.SelectedIndex)
            {
                case 0:
                    cs = rEvent.CopyToH(sday);
                    break;
                case 1:
                    cs = rEvent.CopyToR(sday, 1); break;
                default:
                    int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
                    cs = rEvent.CopyToH(sday, hlp); break;
            }

            // Booking clashes and expired services show a message. RemovedHelper reports the
            // carers that were reset, with their names and count. Any other state shows nothing.
            switch (cs)
            {
                case CopyState.DoubleBooking:
                    MessageDlg.ShowBox("前後のスケジュールとのブッキングがあります。", "かいすけ"); break;
                case CopyState.ExpiredService:
                    MessageDlg.ShowBox("期限切れのサービスのため貼り付けできません。", "かいすけ"); break;
                case CopyState.RemovedHelper:
                    MessageBox.Show(string.Format("他スケジュールとブッキングのあったヘルパー\r\n{0}の{1}名をリセットしました。", rEvent.HlpResetNames, rEvent.HlpResetNum), "かいすけ"); break;
            }

            // Reloads whatever the copy result was.
            this.RefreshCalendarView();
        }

        #endregion

        #region コンテキストメニュー "該当日履歴"

        private void toolStripHistory_Click(object sender, EventArgs e)
        {
            // Opens the change history of the clicked entry without blocking this form.
            HistoryMenu ln = new HistoryMenu(selectedItem.KCalendarItem.RiyouEvent.id);
            ln.Show();
        }

        /// <summary>
        /// Shared by the day-history items of both menus. It shows the history for the clicked day,
        /// filtered by carer only in the carer views; otherwise the carer is 0.
        /// </summary>
        private void toolStripDayHistory_Click(object sender, EventArgs e)
        {
            int ymd = target.Year * 10000 + target.Month * 100 + selectedItem.DayIndex;
            int hlp = 0;
            if (jump.SelectedIndex > 1)
            {
                hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;
            }
            HistoryMenu history = new HistoryMenu(ymd, hlp, false);
            history.Show();
        }

        #endregion

        /// <summary>
        /// 「その他」から何も入力せずにテキストボックスを抜けたときは
        /// 「未設定」に強制表示
        /// </summary>
        private void jump_Leave(object sender, EventArgs e)
        {
            // A failed search falls back to the no-carer view, whose SelectedIndexChanged reload
            // then follows.
            if (!PeldevexForm.SearchSetHelperScd(jump, hlpList, helpers, true)) jump.SelectedIndex = 1;
        }

        private void hlpList_Leave(object sender, EventArgs e)
        {
            // A failed search leaves the view's placeholder text in the combo instead of the text
            // that was typed.
            if (!PeldevexForm.SearchSetHelperScd(jump, hlpList, helpers, false))
            {
                switch (jump.SelectedIndex)
                {
                    case 0: hlpList.Text = "未選択"; break;
                    case 1: hlpList.Text = "ﾍﾙﾊﾟ未設定の一覧"; break;
                    default: hlpList.Text = "ヘルパー無し"; break;
                }
            }
        }

        #region "それぞれのコンボボックスでEnter押下時にWindowsチャイムを鳴らさないよう制御"

        private void list_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks Enter as handled so the combo makes no sound; ScdHelper2_KeyDown still handles
            // the key.
            if (e.KeyChar == (char)Keys.Return) e.Handled = true;
        }

        #endregion

        private void button1_Click(object sender, EventArgs e)
        {
            // Moves back one month; AddMonths rolls the year, e.g. 2015-01-01 becomes 2014-12-01.
            this.target = this.target.AddMonths(-1);
            this.peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            this.peldevexCalendar.SetYearMonth(target.Year, target.Month);

            // The no-carer view is reloaded through the jump handler. Other views reload only when
            // a list entry is selected, otherwise the calendar keeps its old entries.
            if (jump.SelectedIndex == 1)
            {
                jump_SelectedIndexChanged(jump, EventArgs.Empty);
            }
            else if(hlpList.SelectedIndex != -1)
            {
                hlpList_SelectedIndexChanged(hlpList, EventArgs.Empty);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Moves forward one month, e.g. 2015-12-01 becomes 2016-01-01, and then reloads the
            // same way as the previous-month button.
            this.target = this.target.AddMonths(1);
            this.peldevexCalendar.SetHolidays(CalendarService.GetHolidayNames2(target.Year, target.Month));
            this.peldevexCalendar.SetYearMonth(target.Year, target.Month);

            if (jump.SelectedIndex == 1)
            {
                jump_SelectedIndexChanged(jump, EventArgs.Empty);
            }
            else if(hlpList.SelectedIndex != -1) 
            {
                hlpList_SelectedIndexChanged(hlpList, EventArgs.Empty);
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Same as pressing F2.
            this.PrintPreview();
        }

        private void PrintPreview()
        {
            if (jump.SelectedIndex == -1) return;

            // A new preview window is made only when none exists or the old one was closed.
            if (this.prtForm == null || this.prtForm.IsDisposed)
            {
                this.prtForm = new PrtSchedule();
            }

            this.prtForm.Show();
            this.prtForm.Activate();

            // The no-carer view prints the whole month with id 0 and NotSet mode, and needs no
            // list selection.
            if (jump.SelectedIndex == 1)
            {
                prtForm.DoProcessMonthly(target.Year, target.Month, 0, SkdUtil.ModeFlag.NotSet);
                return;
            }

            if (hlpList.SelectedIndex == -1) return;

            if (jump.SelectedIndex == 0)
            {
                // Other-service printing uses the recipient id, and carer printing uses the carer
                // id, each with its own mode flag.
                int riy = others[hlpList.SelectedIndex].id;
                prtForm.DoProcessMonthly(target.Year, target.Month, riy, SkdUtil.ModeFlag.HelperOther);
            }
            else
            {
                int hlp = helpers[jump.SelectedIndex - 2][hlpList.SelectedIndex].id;               
                prtForm.DoProcessMonthly(target.Year, target.Month, hlp, SkdUtil.ModeFlag.Helper);
            }
        }

		void hlpList_DrawItem(object sender, DrawItemEventArgs e)
		{
			// Only reached when the constructor made the combo owner-drawn; the item colouring is
			// done in SetItemColor.
			PeldevexForm.SetItemColor((ComboBox) sender, e);
		}
		
    }
}
