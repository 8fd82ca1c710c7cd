namespace Peldevex
{
	partial class MailDlg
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

		#region Windows フォーム デザイナーで生成されたコード

		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.MailSendDate = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.MailSendTgt = new System.Windows.Forms.ComboBox();
			this.chkOnlyScdUpdHlp = new System.Windows.Forms.CheckBox();
			this.listView1 = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.btnMailSend = new System.Windows.Forms.Button();
			this.grpOpt = new System.Windows.Forms.GroupBox();
			this.chkRiyFreeMemo = new System.Windows.Forms.CheckBox();
			this.grpText = new System.Windows.Forms.GroupBox();
			this.MailText = new System.Windows.Forms.TextBox();
			this.btnTeikei = new System.Windows.Forms.Button();
			this.TextInsertPos = new System.Windows.Forms.ComboBox();
			this.TextSelect = new System.Windows.Forms.ComboBox();
			this.lblText = new System.Windows.Forms.Label();
			this.grpOpt.SuspendLayout();
			this.grpText.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(65, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "送信対象日";
			// 
			// MailSendDate
			// 
			this.MailSendDate.FormattingEnabled = true;
			this.MailSendDate.Location = new System.Drawing.Point(83, 12);
			this.MailSendDate.Name = "MailSendDate";
			this.MailSendDate.Size = new System.Drawing.Size(126, 20);
			this.MailSendDate.TabIndex = 1;
			this.MailSendDate.SelectedIndexChanged += new System.EventHandler(this.MailSendDate_SelectedIndexChanged);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 41);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(65, 12);
			this.label2.TabIndex = 2;
			this.label2.Text = "送信対象者";
			// 
			// MailSendTgt
			// 
			this.MailSendTgt.FormattingEnabled = true;
			this.MailSendTgt.Items.AddRange(new object[] {
			"リーダー、一般、登録",
			"リーダー、一般",
			"リーダー"});
			this.MailSendTgt.Location = new System.Drawing.Point(83, 38);
			this.MailSendTgt.Name = "MailSendTgt";
			this.MailSendTgt.Size = new System.Drawing.Size(126, 20);
			this.MailSendTgt.TabIndex = 3;
			this.MailSendTgt.SelectedIndexChanged += new System.EventHandler(this.MailSendTgt_SelectedIndexChanged);
			// 
			// chkOnlyScdUpdHlp
			// 
			this.chkOnlyScdUpdHlp.AutoSize = true;
			this.chkOnlyScdUpdHlp.Location = new System.Drawing.Point(14, 67);
			this.chkOnlyScdUpdHlp.Name = "chkOnlyScdUpdHlp";
			this.chkOnlyScdUpdHlp.Size = new System.Drawing.Size(211, 16);
			this.chkOnlyScdUpdHlp.TabIndex = 4;
			this.chkOnlyScdUpdHlp.Text = "スケジュールに更新があったヘルパーのみ";
			this.chkOnlyScdUpdHlp.UseVisualStyleBackColor = true;
			this.chkOnlyScdUpdHlp.CheckedChanged += new System.EventHandler(this.chkOnlyScdUpdHlp_CheckedChanged);
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)));
			this.listView1.CheckBoxes = true;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeader1,
			this.columnHeader2,
			this.columnHeader3,
			this.columnHeader4,
			this.columnHeader5});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.HideSelection = false;
			this.listView1.Location = new System.Drawing.Point(12, 91);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(235, 211);
			this.listView1.TabIndex = 5;
			this.listView1.UseCompatibleStateImageBehavior = false;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
			this.listView1.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listView1_ItemChecked);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "";
			this.columnHeader1.Width = 24;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "ヘルパー名";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "役割";
			this.columnHeader3.Width = 48;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "メール有無";
			this.columnHeader4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader4.Width = 46;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "更新フラグ有無";
			this.columnHeader5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.columnHeader5.Width = 42;
			// 
			// btnMailSend
			// 
			this.btnMailSend.Location = new System.Drawing.Point(401, 67);
			this.btnMailSend.Name = "btnMailSend";
			this.btnMailSend.Size = new System.Drawing.Size(104, 23);
			this.btnMailSend.TabIndex = 6;
			this.btnMailSend.Text = "メール送信";
			this.btnMailSend.UseVisualStyleBackColor = true;
			this.btnMailSend.Click += new System.EventHandler(this.btnMailSend_Click);
			// 
			// grpOpt
			// 
			this.grpOpt.Controls.Add(this.chkRiyFreeMemo);
			this.grpOpt.Location = new System.Drawing.Point(264, 12);
			this.grpOpt.Name = "grpOpt";
			this.grpOpt.Size = new System.Drawing.Size(248, 46);
			this.grpOpt.TabIndex = 7;
			this.grpOpt.TabStop = false;
			this.grpOpt.Text = "オプション";
			// 
			// chkRiyFreeMemo
			// 
			this.chkRiyFreeMemo.AutoSize = true;
			this.chkRiyFreeMemo.Location = new System.Drawing.Point(8, 18);
			this.chkRiyFreeMemo.Name = "chkRiyFreeMemo";
			this.chkRiyFreeMemo.Size = new System.Drawing.Size(154, 16);
			this.chkRiyFreeMemo.TabIndex = 0;
			this.chkRiyFreeMemo.Text = "利用者フリーメモを挿入する";
			this.chkRiyFreeMemo.UseVisualStyleBackColor = true;
			// 
			// grpText
			// 
			this.grpText.Controls.Add(this.MailText);
			this.grpText.Controls.Add(this.btnTeikei);
			this.grpText.Controls.Add(this.TextInsertPos);
			this.grpText.Controls.Add(this.TextSelect);
			this.grpText.Controls.Add(this.lblText);
			this.grpText.Location = new System.Drawing.Point(264, 122);
			this.grpText.Name = "grpText";
			this.grpText.Size = new System.Drawing.Size(248, 180);
			this.grpText.TabIndex = 8;
			this.grpText.TabStop = false;
			this.grpText.Text = "メール本文に挿入する定型文";
			// 
			// MailText
			// 
			this.MailText.AcceptsReturn = true;
			this.MailText.ImeMode = System.Windows.Forms.ImeMode.On;
			this.MailText.Location = new System.Drawing.Point(8, 73);
			this.MailText.Multiline = true;
			this.MailText.Name = "MailText";
			this.MailText.Size = new System.Drawing.Size(233, 99);
			this.MailText.TabIndex = 4;
			this.MailText.WordWrap = false;
			// 
			// btnTeikei
			// 
			this.btnTeikei.Location = new System.Drawing.Point(179, 44);
			this.btnTeikei.Name = "btnTeikei";
			this.btnTeikei.Size = new System.Drawing.Size(62, 23);
			this.btnTeikei.TabIndex = 3;
			this.btnTeikei.Text = "定型登録";
			this.btnTeikei.UseVisualStyleBackColor = true;
			this.btnTeikei.Click += new System.EventHandler(this.btnTeikei_Click);
			// 
			// TextInsertPos
			// 
			this.TextInsertPos.FormattingEnabled = true;
			this.TextInsertPos.Items.AddRange(new object[] {
			"本文の最初に挿入（ヘッダ）",
			"本文の末尾に挿入（フッタ）"});
			this.TextInsertPos.Location = new System.Drawing.Point(8, 44);
			this.TextInsertPos.Name = "TextInsertPos";
			this.TextInsertPos.Size = new System.Drawing.Size(165, 20);
			this.TextInsertPos.TabIndex = 2;
			// 
			// TextSelect
			// 
			this.TextSelect.FormattingEnabled = true;
			this.TextSelect.Location = new System.Drawing.Point(53, 18);
			this.TextSelect.Name = "TextSelect";
			this.TextSelect.Size = new System.Drawing.Size(188, 20);
			this.TextSelect.TabIndex = 1;
			this.TextSelect.SelectedIndexChanged += new System.EventHandler(this.TextSelect_SelectedIndexChanged);
			// 
			// lblText
			// 
			this.lblText.AutoSize = true;
			this.lblText.Location = new System.Drawing.Point(6, 21);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(41, 12);
			this.lblText.TabIndex = 0;
			this.lblText.Text = "定型文";
			// 
			// MailDlg
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(524, 314);
			this.Controls.Add(this.grpText);
			this.Controls.Add(this.grpOpt);
			this.Controls.Add(this.btnMailSend);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.chkOnlyScdUpdHlp);
			this.Controls.Add(this.MailSendTgt);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.MailSendDate);
			this.Controls.Add(this.label1);
			this.MinimumSize = new System.Drawing.Size(540, 352);
			this.Name = "MailDlg";
			this.Text = "スケジュールメール";
			this.Load += new System.EventHandler(this.MailDlg_Load);
			this.grpOpt.ResumeLayout(false);
			this.grpOpt.PerformLayout();
			this.grpText.ResumeLayout(false);
			this.grpText.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox MailSendDate;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ComboBox MailSendTgt;
		private System.Windows.Forms.CheckBox chkOnlyScdUpdHlp;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button btnMailSend;
		private System.Windows.Forms.GroupBox grpOpt;
		private System.Windows.Forms.CheckBox chkRiyFreeMemo;
		private System.Windows.Forms.GroupBox grpText;
		private System.Windows.Forms.Label lblText;
		private System.Windows.Forms.ComboBox TextSelect;
		private System.Windows.Forms.ComboBox TextInsertPos;
		private System.Windows.Forms.Button btnTeikei;
		private System.Windows.Forms.TextBox MailText;
	}
}
