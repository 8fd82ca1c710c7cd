/*
 * Shows, for one day picked on a month calendar, each helper's visits as colored blocks in a
 * scrollable panel, filtered by the current user's role. Picking a day builds a
 * year*10000+month*100+day key, loads that day's events into riyouEvents and fills HlpDaySc
 * through DispData. A click on a block stores its attend id and the scroll offset. The context
 * menu handlers then find that attend again in riyouEvents, open an edit dialog, and redraw the
 * day when the dialog does not end with FormResult.Invalid. Print preview reuses one PrtSchedule
 * window, which is closed when this form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.Care;
using SynoTec.Model.User;
using SynoTec.Model.Schedule;
using SynoTec.Util;
using SynoTec.View;

namespace Peldevex
{
	/// <summary>
	/// ヘルパー日別スケジュール画面です。
	/// </summary>
	public class ScdHelperDay : System.Windows.Forms.Form
	{
        /// <summary>
        /// Attend id (AttendHelper.id) of the block last clicked, or 0 when the click missed every
        /// block; the menu handlers use it as their lookup key.
        /// </summary>
        private int selected_scdsub;
        /// <summary>
        /// Day of month last picked; it stays 0 until a day is chosen, and PrintPreview reads 0 as
        /// no selection.
        /// </summary>
        private int selected_day;
        /// <summary>
        /// AutoScrollPosition.Y saved at the click; this value is zero or negative, so it is
        /// negated when the position is restored after an edit.
        /// </summary>
        private int scroll;
        /// <summary>
        /// Events of the displayed day, kept so that a clicked attend id can be mapped back to its
        /// event, service, usage record and helper.
        /// </summary>
        private RiyouEvent[] riyouEvents;
        /// <summary>
        /// One preview window, reused while it is still open.
        /// </summary>
        private PrtSchedule m_prtForm;


		/// <summary>
		/// The calendar is set to the given year and month after InitializeComponent has created
		/// it.
		/// </summary>
		public ScdHelperDay(int y, int m)
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
			PeldevexForm.InitPeldevexScd(this);
            dayPicker.SetYM(y, m);
		}

        private void ScdHelperDay_Load(object sender, EventArgs e)
        {
            labelTitle.Text = "日を選択して下さい。";
        }

        private void dayPicker_ItenSelected(object sender, CalendarSelectedItem itm)
        {
            // A day of -1 means the clicked calendar cell is not a day, so nothing changes.
            if (itm.day != -1)
            {
                labelTitle.Text = string.Format("{0}年{1}月{2}日のヘルパースケジュール一覧",
                    dayPicker.m_year, dayPicker.m_month, itm.day);
                selected_day = itm.day;
                DispData(itm.day);
            }
        }

        private void DispData(int day)
        {
            HlpDaySc.InitData();

            // その日の全利用を取得。
            int ymd = dayPicker.m_year * 10000 + dayPicker.m_month * 100 + day;
            riyouEvents = RiyouEventProvider.GetDayRiyouEvents(ymd);
            
            // ヘルパーであれば自分の情報だけ
            IEnumerable<int> owner = PeldevexRoleManager.GetOwnerHelpers();
            Boolean IsUser = PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_owner_only);
            // Index of the helper row that blocks are added to; it starts at -1 so that the first
            // AddHelper makes it 0.
            int addX = -1;
            int oldHid = 0;
            foreach (RiyouEvent re in riyouEvents)
            {
                foreach (AttendHelper at in re.attend)
                {
                    int hid = at.hlp;
                    // When the current user has manage_schedule_owner_only, only the logged-in helper's own
                    // visits are listed.
                    if (! (IsUser && hid != LoginHelper.id))
                    {
                        // A null group shows every helper; otherwise only helpers in the owner
                        // list are shown.
                        if (LoginHelper.grp == null || owner.Any(n => n == hid))
                        {
                            // A new row is added only when the helper differs from the one before,
                            // so helpers 5, 5, 7, 5 give rows 0, 1 and 2, and helper 5 appears
                            // twice.
                            if (hid != oldHid)
                            {
                                Helper hlp = PeldevexCache.GetHelperByID(hid);
                                HlpDaySc.AddHelper(hid, hlp.GetName());
                                oldHid = hid;
                                addX++;
                            }
                            Service svc = PeldevexCache.GetService(re.srv);
                            int scd = at.id;
                            String str = RiyouEventFormatter.ToScdHelperString(re);
                            // Each block is drawn in its service's RGB color.
                            HlpDaySc.AddScd(addX, scd, str, svc.red, svc.green, svc.blue);
                        }
                    }
                }
            }
            HlpDaySc.Refresh();
        }

        private void HlpDaySc_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Saved before anything else, so that the edit handlers can scroll back to it.
            scroll = panel.AutoScrollPosition.Y;
            selected_scdsub = HlpDaySc.GetSelectedScdsub(e);
            if (selected_scdsub == 0)
            {
                // スケジュール箇所ではなかったので、コンテキストメニューは不要
                contextMenu.Close();
                return;
            }
            // First throws InvalidOperationException if no attend in riyouEvents has the clicked
            // id.
            var c = riyouEvents.SelectMany(a => a.attend, (a, b) => new { a, b })
                .Where(a => a.b.id == selected_scdsub)
                .Select(a => new { Scd = a.a.id, Srv = a.a.srv, Riy = a.a.riy, Hlp = a.b.hlp }).First();

            // Users with manage_schedule_read_only get no context menu, so they cannot edit from this screen.
            if (PeldevexRoleManager.CurrentUserCan(KOps.manage_schedule_read_only))
            {
                // 読取のみ
                return;
            }
            else
            {
                // Helper change is turned off when the usage record is a special schedule
                // (IsSpScd).
                ToolStripMenu2.Enabled = ! PeldevexCache.GetRiyouByID(c.Riy).IsSpScd();
                contextMenu.Show(Cursor.Position);
            }
        }

        /// <summary>
        /// Special schedules open SpScdReg with the day key, helper and event id; other schedules
        /// open ScInputRiyA for the event.
        /// </summary>
        private void ToolStripMenu1_Click(object sender, System.EventArgs e)
        {
            var c = riyouEvents.SelectMany(a => a.attend, (a, b) => new { a, b })
                .Where(a => a.b.id == selected_scdsub)
                .Select(a => new { Scd = a.a.id, Srv = a.a.srv, Riy = a.a.riy, Hlp = a.b.hlp }).First();

            if (PeldevexCache.GetRiyouByID(c.Riy).IsSpScd())
            {
                SpScdReg f = new SpScdReg(dayPicker.m_year * 10000 + dayPicker.m_month * 100 + selected_day, c.Hlp, c.Scd);
                f.ShowDialog();
                if (f.EndCode != FormResult.Invalid)
                {
                    DispData(selected_day);
                }
                f.Dispose();
                return;
            }
            else
            {
                ScInputRiyA f = new ScInputRiyA(c.Scd);
                f.ShowDialog();
                if (f.EndCode != FormResult.Invalid)
                {
                    DispData(selected_day);
                }
                f.Dispose();
            }
            // AutoScrollPosition takes a positive offset but returns a negative one, hence the
            // minus sign.
            panel.AutoScrollPosition = new Point(0, -scroll);
        }

        private void ToolStripMenu2_Click(object sender, System.EventArgs e)
        {
            var c = riyouEvents.SelectMany(a => a.attend, (a, b) => new { a, b })
                .Where(a => a.b.id == selected_scdsub)
                .Select(a => new { Scd = a.a.id, Srv = a.a.srv, Riy = a.a.riy, Hlp = a.b.hlp }).First();

            // Opens the helper-change dialog for the clicked event and its current helper.
            ScInputHlp f = new ScInputHlp(c.Scd, c.Hlp);
            f.ShowDialog();
            if (f.EndCode != FormResult.Invalid)
            {
                DispData(selected_day);
            }
            f.Dispose();
            panel.AutoScrollPosition = new Point(0, -scroll);
        }


        private void ScdHelperDay_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // F2 reaches the form from any focused control because KeyPreview is true.
            if (e.KeyCode == Keys.F2)
            {
                PrintPreview();
            }
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            PrintPreview();
        }

        /// <summary>印刷プレビュー画面を開く</summary>
        private void PrintPreview()
        {
            if (selected_day == 0) // 0はdefault
            {
                return;
            }
            int year = dayPicker.m_year;
            int month = dayPicker.m_month;

            // フォームオブジェクトの生成はDisposeもしくはClosedでnullセットするのが望ましい
            if (m_prtForm == null || m_prtForm.IsDisposed)
            {
                m_prtForm = new PrtSchedule();
            }
            // Activate brings an already open preview window to the front.
            m_prtForm.Show();
            m_prtForm.Activate();

            // A single day, given in the same year*10000+month*100+day form.
            int[] day1 = { year * 10000 + month * 100 + selected_day };
            // The helper list is built for the whole month and is sent together with the one day.
            var helper = SkdUtil.GetHelperDailyList(year, month, false);
            m_prtForm.DoProcessDailyList(day1, helper, SkdUtil.ModeFlag.Helper);
        }

        private void ScdHelperDay_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closes the preview window when this form closes.
            if (m_prtForm != null && !m_prtForm.IsDisposed)
            {
                m_prtForm.Close();
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // Opens a new timeline window without a modal wait on each click.
            ScdDayList f = new ScdDayList();
            f.Show();
        }

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.panel = new System.Windows.Forms.Panel();
            this.HlpDaySc = new SynoTec.PeldevexHlpDaySc();
            this.labelTitle = new System.Windows.Forms.Label();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenu1 = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenu2 = new System.Windows.Forms.ToolStripMenuItem();
            this.dayPicker = new SynoTec.PeldevexCalendar();
            this.btnPrint = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.panel.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel.AutoScroll = true;
            this.panel.Controls.Add(this.HlpDaySc);
            this.panel.Location = new System.Drawing.Point(12, 136);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(700, 304);
            this.panel.TabIndex = 1;
            // 
            // HlpDaySc
            // 
            this.HlpDaySc.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.HlpDaySc.Location = new System.Drawing.Point(0, 0);
            this.HlpDaySc.Name = "HlpDaySc";
            this.HlpDaySc.Size = new System.Drawing.Size(680, 400);
            this.HlpDaySc.TabIndex = 0;
            this.HlpDaySc.MouseDown += new System.Windows.Forms.MouseEventHandler(this.HlpDaySc_MouseDown);
            // 
            // labelTitle
            // 
            this.labelTitle.AutoSize = true;
            this.labelTitle.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelTitle.Location = new System.Drawing.Point(234, 114);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(46, 16);
            this.labelTitle.TabIndex = 3;
            this.labelTitle.Text = "label1";
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenu1,
            this.ToolStripMenu2});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new System.Drawing.Size(173, 48);
            // 
            // ToolStripMenu1
            // 
            this.ToolStripMenu1.Name = "ToolStripMenu1";
            this.ToolStripMenu1.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenu1.Text = "時間変更など";
            this.ToolStripMenu1.Click += new System.EventHandler(this.ToolStripMenu1_Click);
            // 
            // ToolStripMenu2
            // 
            this.ToolStripMenu2.Name = "ToolStripMenu2";
            this.ToolStripMenu2.Size = new System.Drawing.Size(172, 22);
            this.ToolStripMenu2.Text = "ヘルパー変更など";
            this.ToolStripMenu2.Click += new System.EventHandler(this.ToolStripMenu2_Click);
            // 
            // dayPicker
            // 
            this.dayPicker.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.dayPicker.Location = new System.Drawing.Point(12, 12);
            this.dayPicker.Name = "dayPicker";
            this.dayPicker.Size = new System.Drawing.Size(150, 118);
            this.dayPicker.TabIndex = 2;
            this.dayPicker.ItenSelected += new SynoTec.PeldevexCalendar.ItenSelectedEventHandler(this.dayPicker_ItenSelected);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(168, 12);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(107, 23);
            this.btnPrint.TabIndex = 4;
            this.btnPrint.Text = "印刷確認 (F2)";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(168, 41);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(107, 23);
            this.button1.TabIndex = 5;
            this.button1.Text = "タイムライン表示";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ScdHelperDay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(724, 452);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.dayPicker);
            this.Controls.Add(this.panel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "ScdHelperDay";
            this.Text = "ヘルパー日別スケジュール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScdHelperDay_FormClosed);
            this.Load += new System.EventHandler(this.ScdHelperDay_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScdHelperDay_KeyDown);
            this.panel.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private IContainer components;
        private Panel panel;
        private PeldevexHlpDaySc HlpDaySc;
        private PeldevexCalendar dayPicker;
        private Label labelTitle;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem ToolStripMenu1;
        private ToolStripMenuItem ToolStripMenu2;
        private Button btnPrint;
        private Button button1;
    }
}
