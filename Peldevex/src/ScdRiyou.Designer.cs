namespace Peldevex
{
	partial class ScdRiyou
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.peldevexCalendar = new SynoTec.PeldevexCalendar();
			this.Jump = new System.Windows.Forms.ComboBox();
			this.RiyList = new System.Windows.Forms.ComboBox();
			this.SrvSum = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.btnPrevMonthCopy = new System.Windows.Forms.Button();
			this.btnDelAll = new System.Windows.Forms.Button();
			this.btnPrint = new System.Windows.Forms.Button();
			this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripEditHlp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDel = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripDayHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenu2 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripDayHistory2 = new System.Windows.Forms.ToolStripMenuItem();
			this.contextMenu1.SuspendLayout();
			this.contextMenu2.SuspendLayout();
			this.SuspendLayout();
			// 
			// peldevexCalendar
			// 
			this.peldevexCalendar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.peldevexCalendar.Location = new System.Drawing.Point(12, 39);
			this.peldevexCalendar.Name = "peldevexCalendar";
			this.peldevexCalendar.Size = new System.Drawing.Size(273, 256);
			this.peldevexCalendar.TabIndex = 2;
			this.peldevexCalendar.TabStop = false;
			this.peldevexCalendar.ItenSelected += new SynoTec.PeldevexCalendar.ItenSelectedEventHandler(this.peldevexCalendar_ItenSelected);
			// 
			// Jump
			// 
			this.Jump.FormattingEnabled = true;
			this.Jump.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.Jump.Items.AddRange(new object[] {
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
			this.Jump.Size = new System.Drawing.Size(33, 20);
			this.Jump.TabIndex = 10;
			this.Jump.SelectedIndexChanged += new System.EventHandler(this.Jump_SelectedIndexChanged);
			this.Jump.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Jump_KeyDown);
			this.Jump.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.Jump.Leave += new System.EventHandler(this.Jump_Leave);
			// 
			// RiyList
			// 
			this.RiyList.FormattingEnabled = true;
			this.RiyList.Location = new System.Drawing.Point(51, 12);
			this.RiyList.Name = "RiyList";
			this.RiyList.Size = new System.Drawing.Size(121, 20);
			this.RiyList.TabIndex = 1;
			this.RiyList.SelectedIndexChanged += new System.EventHandler(this.RiyList_SelectedIndexChanged);
			this.RiyList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RiyList_KeyDown);
			this.RiyList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.List_KeyPress);
			this.RiyList.Leave += new System.EventHandler(this.RiyList_Leave);
			// 
			// SrvSum
			// 
			this.SrvSum.AutoSize = true;
			this.SrvSum.Location = new System.Drawing.Point(12, 298);
			this.SrvSum.Name = "SrvSum";
			this.SrvSum.Size = new System.Drawing.Size(29, 12);
			this.SrvSum.TabIndex = 3;
			this.SrvSum.Text = "集計";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(178, 10);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(57, 23);
			this.button1.TabIndex = 4;
			this.button1.Text = "≪前月";
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.Location = new System.Drawing.Point(241, 10);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(57, 23);
			this.button2.TabIndex = 5;
			this.button2.Text = "翌月≫";
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// btnPrevMonthCopy
			// 
			this.btnPrevMonthCopy.Enabled = false;
			this.btnPrevMonthCopy.Location = new System.Drawing.Point(304, 10);
			this.btnPrevMonthCopy.Name = "btnPrevMonthCopy";
			this.btnPrevMonthCopy.Size = new System.Drawing.Size(137, 23);
			this.btnPrevMonthCopy.TabIndex = 6;
			this.btnPrevMonthCopy.Text = "月スケジュールコピー";
			this.btnPrevMonthCopy.UseVisualStyleBackColor = true;
			this.btnPrevMonthCopy.Click += new System.EventHandler(this.btnPrevMonthCopy_Click);
			// 
			// btnDelAll
			// 
			this.btnDelAll.Location = new System.Drawing.Point(447, 9);
			this.btnDelAll.Name = "btnDelAll";
			this.btnDelAll.Size = new System.Drawing.Size(50, 23);
			this.btnDelAll.TabIndex = 7;
			this.btnDelAll.Text = "全削除";
			this.btnDelAll.UseVisualStyleBackColor = true;
			this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Location = new System.Drawing.Point(553, 10);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(107, 23);
			this.btnPrint.TabIndex = 8;
			this.btnPrint.Text = "印刷確認 (F2)";
			this.btnPrint.UseVisualStyleBackColor = true;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// contextMenu1
			// 
			this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripEditHlp,
			this.toolStripCopy,
			this.toolStripSeparator1,
			this.toolStripDel,
			this.toolStripSeparator2,
			this.toolStripHistory,
			this.toolStripDayHistory});
			this.contextMenu1.Name = "contextMenu1";
			this.contextMenu1.Size = new System.Drawing.Size(168, 126);
			// 
			// toolStripEditHlp
			// 
			this.toolStripEditHlp.Name = "toolStripEditHlp";
			this.toolStripEditHlp.Size = new System.Drawing.Size(167, 22);
			this.toolStripEditHlp.Text = "ヘルパー編集(&O)";
			this.toolStripEditHlp.Click += new System.EventHandler(this.toolStripMenuItem2_Click);
			// 
			// toolStripCopy
			// 
			this.toolStripCopy.Name = "toolStripCopy";
			this.toolStripCopy.Size = new System.Drawing.Size(167, 22);
			this.toolStripCopy.Text = "コピー(&C)";
			this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(164, 6);
			// 
			// toolStripDel
			// 
			this.toolStripDel.Name = "toolStripDel";
			this.toolStripDel.Size = new System.Drawing.Size(167, 22);
			this.toolStripDel.Text = "削除(&D)";
			this.toolStripDel.Click += new System.EventHandler(this.toolStripDel_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(164, 6);
			// 
			// toolStripHistory
			// 
			this.toolStripHistory.Name = "toolStripHistory";
			this.toolStripHistory.Size = new System.Drawing.Size(167, 22);
			this.toolStripHistory.Text = "変更履歴(&M)";
			this.toolStripHistory.Click += new System.EventHandler(this.toolStripHistory_Click);
			// 
			// toolStripDayHistory
			// 
			this.toolStripDayHistory.Name = "toolStripDayHistory";
			this.toolStripDayHistory.Size = new System.Drawing.Size(167, 22);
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
			this.contextMenu2.Size = new System.Drawing.Size(156, 54);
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
			// ScdRiyou
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(884, 562);
			this.Controls.Add(this.btnPrint);
			this.Controls.Add(this.btnDelAll);
			this.Controls.Add(this.btnPrevMonthCopy);
			this.Controls.Add(this.button2);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.SrvSum);
			this.Controls.Add(this.RiyList);
			this.Controls.Add(this.Jump);
			this.Controls.Add(this.peldevexCalendar);
			this.ImeMode = System.Windows.Forms.ImeMode.On;
			this.KeyPreview = true;
			this.Name = "ScdRiyou";
			this.Text = "利用者スケジュール";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScdRiyou_FormClosed);
			this.Load += new System.EventHandler(this.ScdRiyou_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScdRiyou_KeyDown);
			this.Resize += new System.EventHandler(this.ScdRiyou_Resize);
			this.contextMenu1.ResumeLayout(false);
			this.contextMenu2.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public SynoTec.PeldevexCalendar peldevexCalendar;
		private System.Windows.Forms.ComboBox Jump;
		private System.Windows.Forms.ComboBox RiyList;
		private System.Windows.Forms.Label SrvSum;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button button2;
		private System.Windows.Forms.Button btnPrevMonthCopy;
		private System.Windows.Forms.Button btnDelAll;
		private System.Windows.Forms.Button btnPrint;
		private System.Windows.Forms.ContextMenuStrip contextMenu1;
		private System.Windows.Forms.ToolStripMenuItem toolStripEditHlp;
		private System.Windows.Forms.ToolStripMenuItem toolStripCopy;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem toolStripDel;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem toolStripHistory;
		private System.Windows.Forms.ToolStripMenuItem toolStripDayHistory;
		private System.Windows.Forms.ContextMenuStrip contextMenu2;
		private System.Windows.Forms.ToolStripMenuItem toolStripPaste;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem toolStripDayHistory2;
	}
}
