namespace Peldevex
{
    partial class ScdRiyou2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.jump = new System.Windows.Forms.ComboBox();
            this.riyList = new System.Windows.Forms.ComboBox();
            this.button1 = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.btnMonthCopy = new System.Windows.Forms.Button();
            this.btnDelAll = new System.Windows.Forms.Button();
            this.btnPrint = new System.Windows.Forms.Button();
            this.labelTitle = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.richTextTotal = new System.Windows.Forms.RichTextBox();
            this.peldevexCalendar = new SynoTec.PeldevexCalendarRiy();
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
            this.jump.Size = new System.Drawing.Size(33, 20);
            this.jump.TabIndex = 0;
            this.jump.SelectedIndexChanged += new System.EventHandler(this.jump_SelectedIndexChanged);
            this.jump.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.list_KeyPress);
            this.jump.Leave += new System.EventHandler(this.jump_Leave);
            // 
            // riyList
            // 
            this.riyList.FormattingEnabled = true;
            this.riyList.Location = new System.Drawing.Point(42, 3);
            this.riyList.Name = "riyList";
            this.riyList.Size = new System.Drawing.Size(121, 20);
            this.riyList.TabIndex = 1;
            this.riyList.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.riyList_DrawItem);
            this.riyList.SelectedIndexChanged += new System.EventHandler(this.riyList_SelectedIndexChanged);
            this.riyList.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.list_KeyPress);
            this.riyList.Leave += new System.EventHandler(this.riyList_Leave);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(169, 1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(57, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "≪前月";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(232, 1);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(57, 23);
            this.button2.TabIndex = 3;
            this.button2.Text = "翌月≫";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // btnMonthCopy
            // 
            this.btnMonthCopy.Enabled = false;
            this.btnMonthCopy.Location = new System.Drawing.Point(295, 1);
            this.btnMonthCopy.Name = "btnMonthCopy";
            this.btnMonthCopy.Size = new System.Drawing.Size(121, 23);
            this.btnMonthCopy.TabIndex = 4;
            this.btnMonthCopy.Text = "月スケジュールコピー";
            this.btnMonthCopy.UseVisualStyleBackColor = true;
            this.btnMonthCopy.Click += new System.EventHandler(this.btnMonthCopy_Click);
            // 
            // btnDelAll
            // 
            this.btnDelAll.Location = new System.Drawing.Point(422, 1);
            this.btnDelAll.Name = "btnDelAll";
            this.btnDelAll.Size = new System.Drawing.Size(50, 23);
            this.btnDelAll.TabIndex = 5;
            this.btnDelAll.Text = "全削除";
            this.btnDelAll.UseVisualStyleBackColor = true;
            this.btnDelAll.Click += new System.EventHandler(this.btnDelAll_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(516, 1);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(121, 23);
            this.btnPrint.TabIndex = 6;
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
            this.labelTitle.TabIndex = 7;
            this.labelTitle.Text = "平成 27 年 4 月";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.richTextTotal);
            this.panel1.Location = new System.Drawing.Point(0, 40);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(500, 18);
            this.panel1.TabIndex = 8;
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
            this.peldevexCalendar.TabIndex = 9;
            this.peldevexCalendar.TabStop = false;
            this.peldevexCalendar.KCalendarItemMouseDown += new System.EventHandler<SynoTec.KCalendarItemMouseDownEventArgs>(this.peldevexCalendar_KCalendarItemMouseDown);
            this.peldevexCalendar.KCalendarCellMouseDown += new System.EventHandler<SynoTec.KCalendarItemMouseDownEventArgs>(this.peldevexCalendar_KCalendarCellMouseDown);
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
            this.contextMenu1.Size = new System.Drawing.Size(158, 126);
            // 
            // toolStripEditHlp
            // 
            this.toolStripEditHlp.Name = "toolStripEditHlp";
            this.toolStripEditHlp.Size = new System.Drawing.Size(157, 22);
            this.toolStripEditHlp.Text = "ヘルパー編集(&O)";
            this.toolStripEditHlp.Click += new System.EventHandler(this.toolStripEditHlp_Click);
            // 
            // toolStripCopy
            // 
            this.toolStripCopy.Name = "toolStripCopy";
            this.toolStripCopy.Size = new System.Drawing.Size(157, 22);
            this.toolStripCopy.Text = "コピー(&C)";
            this.toolStripCopy.Click += new System.EventHandler(this.toolStripCopy_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(154, 6);
            // 
            // toolStripDel
            // 
            this.toolStripDel.Name = "toolStripDel";
            this.toolStripDel.Size = new System.Drawing.Size(157, 22);
            this.toolStripDel.Text = "削除(&D)";
            this.toolStripDel.Click += new System.EventHandler(this.toolStripDel_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(154, 6);
            // 
            // toolStripHistory
            // 
            this.toolStripHistory.Name = "toolStripHistory";
            this.toolStripHistory.Size = new System.Drawing.Size(157, 22);
            this.toolStripHistory.Text = "変更履歴(&M)";
            this.toolStripHistory.Click += new System.EventHandler(this.toolStripHistory_Click);
            // 
            // toolStripDayHistory
            // 
            this.toolStripDayHistory.Name = "toolStripDayHistory";
            this.toolStripDayHistory.Size = new System.Drawing.Size(157, 22);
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
            // ScdRiyou2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 561);
            this.Controls.Add(this.peldevexCalendar);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelTitle);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.btnDelAll);
            this.Controls.Add(this.btnMonthCopy);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.riyList);
            this.Controls.Add(this.jump);
            this.ImeMode = System.Windows.Forms.ImeMode.On;
            this.KeyPreview = true;
            this.Name = "ScdRiyou2";
            this.Text = "利用者スケジュール";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScdRiyou2_FormClosed);
            this.Load += new System.EventHandler(this.ScdRiyou2_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScdRiyou2_KeyDown);
            this.panel1.ResumeLayout(false);
            this.contextMenu1.ResumeLayout(false);
            this.contextMenu2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.ComboBox jump;
        private System.Windows.Forms.ComboBox riyList;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnMonthCopy;
        private System.Windows.Forms.Button btnDelAll;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RichTextBox richTextTotal;
        private SynoTec.PeldevexCalendarRiy peldevexCalendar;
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
