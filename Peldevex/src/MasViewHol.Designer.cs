namespace Peldevex
{
	partial class MasViewHol
	{
		/// <summary>必要なデザイナー変数です。</summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>使用中のリソースをすべてクリーンアップします。</summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナーで生成されたコード

		private void InitializeComponent()
		{
			this.groupBoxiCal = new System.Windows.Forms.GroupBox();
			this.btniCalUrl = new System.Windows.Forms.Button();
			this.txtiCalUrl = new System.Windows.Forms.TextBox();
			this.labeliCal = new System.Windows.Forms.Label();
			this.btnHolidaySave = new System.Windows.Forms.Button();
			this.btnHolidayPrev = new System.Windows.Forms.Button();
			this.btnHolidayNext = new System.Windows.Forms.Button();
			this.listViewHoliday = new System.Windows.Forms.ListView();
			this.columnHeaderTxt = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderYmd = new System.Windows.Forms.ColumnHeader();
			this.checkBoxCalendar1 = new SynoTec.CheckBoxCalendar();
			this.groupBoxiCal.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxiCal
			// 
			this.groupBoxiCal.Controls.Add(this.btniCalUrl);
			this.groupBoxiCal.Controls.Add(this.txtiCalUrl);
			this.groupBoxiCal.Controls.Add(this.labeliCal);
			this.groupBoxiCal.Location = new System.Drawing.Point(6, 6);
			this.groupBoxiCal.Name = "groupBoxiCal";
			this.groupBoxiCal.Size = new System.Drawing.Size(327, 76);
			this.groupBoxiCal.TabIndex = 0;
			this.groupBoxiCal.TabStop = false;
			this.groupBoxiCal.Text = "iCalendar";
			// 
			// btniCalUrl
			// 
			this.btniCalUrl.Location = new System.Drawing.Point(246, 16);
			this.btniCalUrl.Name = "btniCalUrl";
			this.btniCalUrl.Size = new System.Drawing.Size(75, 23);
			this.btniCalUrl.TabIndex = 2;
			this.btniCalUrl.Text = "取得";
			this.btniCalUrl.UseVisualStyleBackColor = true;
			this.btniCalUrl.Click += new System.EventHandler(this.btniCalUrl_Click);
			// 
			// txtiCalUrl
			// 
			this.txtiCalUrl.Location = new System.Drawing.Point(6, 18);
			this.txtiCalUrl.Name = "txtiCalUrl";
			this.txtiCalUrl.Size = new System.Drawing.Size(234, 19);
			this.txtiCalUrl.TabIndex = 1;
			this.txtiCalUrl.Text = "https://www.google.com/calendar/ical/ja.japanese%23holiday%40group.v.calendar.google.com/public/basic.ics";
			// 
			// labeliCal
			// 
			this.labeliCal.AutoSize = true;
			this.labeliCal.Location = new System.Drawing.Point(6, 45);
			this.labeliCal.Name = "labeliCal";
			this.labeliCal.Size = new System.Drawing.Size(314, 24);
			this.labeliCal.TabIndex = 0;
			this.labeliCal.Text = "URLからiCalendarの情報を取得し上書きします。\r\n初期設定はGoogleのiCalです。情報元の誤りに注意してください。";
			// 
			// btnHolidaySave
			// 
			this.btnHolidaySave.Enabled = false;
			this.btnHolidaySave.Location = new System.Drawing.Point(395, 22);
			this.btnHolidaySave.Name = "btnHolidaySave";
			this.btnHolidaySave.Size = new System.Drawing.Size(105, 23);
			this.btnHolidaySave.TabIndex = 1;
			this.btnHolidaySave.Text = "保存";
			this.btnHolidaySave.UseVisualStyleBackColor = true;
			this.btnHolidaySave.Click += new System.EventHandler(this.btnHolidaySave_Click);
			// 
			// btnHolidayPrev
			// 
			this.btnHolidayPrev.Location = new System.Drawing.Point(344, 59);
			this.btnHolidayPrev.Name = "btnHolidayPrev";
			this.btnHolidayPrev.Size = new System.Drawing.Size(75, 23);
			this.btnHolidayPrev.TabIndex = 2;
			this.btnHolidayPrev.Text = "≪前へ";
			this.btnHolidayPrev.UseVisualStyleBackColor = true;
			this.btnHolidayPrev.Click += new System.EventHandler(this.btnHolidayPrev_Click);
			// 
			// btnHolidayNext
			// 
			this.btnHolidayNext.Location = new System.Drawing.Point(425, 59);
			this.btnHolidayNext.Name = "btnHolidayNext";
			this.btnHolidayNext.Size = new System.Drawing.Size(75, 23);
			this.btnHolidayNext.TabIndex = 3;
			this.btnHolidayNext.Text = "次へ≫";
			this.btnHolidayNext.UseVisualStyleBackColor = true;
			this.btnHolidayNext.Click += new System.EventHandler(this.btnHolidayNext_Click);
			// 
			// listViewHoliday
			// 
			this.listViewHoliday.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderTxt,
			this.columnHeaderYmd});
			this.listViewHoliday.FullRowSelect = true;
			this.listViewHoliday.GridLines = true;
			this.listViewHoliday.HideSelection = false;
			this.listViewHoliday.LabelEdit = true;
			this.listViewHoliday.Location = new System.Drawing.Point(344, 88);
			this.listViewHoliday.Name = "listViewHoliday";
			this.listViewHoliday.Size = new System.Drawing.Size(156, 332);
			this.listViewHoliday.TabIndex = 4;
			this.listViewHoliday.UseCompatibleStateImageBehavior = false;
			this.listViewHoliday.View = System.Windows.Forms.View.Details;
			this.listViewHoliday.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewHoliday_AfterLabelEdit);
			this.listViewHoliday.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewHoliday_ColumnClick);
			this.listViewHoliday.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewHoliday_KeyUp);
			// 
			// columnHeaderTxt
			// 
			this.columnHeaderTxt.DisplayIndex = 1;
			this.columnHeaderTxt.Text = "名称";
			this.columnHeaderTxt.Width = 92;
			// 
			// columnHeaderYmd
			// 
			this.columnHeaderYmd.DisplayIndex = 0;
			this.columnHeaderYmd.Text = "年月日";
			// 
			// checkBoxCalendar1
			// 
			this.checkBoxCalendar1.Location = new System.Drawing.Point(6, 88);
			this.checkBoxCalendar1.Name = "checkBoxCalendar1";
			this.checkBoxCalendar1.Size = new System.Drawing.Size(328, 332);
			this.checkBoxCalendar1.TabIndex = 5;
			this.checkBoxCalendar1.CheckBoxCalendarItemMouseDown += new System.EventHandler<SynoTec.CheckBoxCalendarItemMouseDownEventArgs>(this.checkBoxCalendar1_CheckBoxCalendarItemMouseDown);
			// 
			// MasViewHol
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxCalendar1);
			this.Controls.Add(this.listViewHoliday);
			this.Controls.Add(this.btnHolidayNext);
			this.Controls.Add(this.btnHolidayPrev);
			this.Controls.Add(this.btnHolidaySave);
			this.Controls.Add(this.groupBoxiCal);
			this.Name = "MasViewHol";
			this.Size = new System.Drawing.Size(507, 425);
			this.Load += new System.EventHandler(this.MasViewHol_Load);
			this.groupBoxiCal.ResumeLayout(false);
			this.groupBoxiCal.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxiCal;
		private System.Windows.Forms.Label labeliCal;
		private System.Windows.Forms.TextBox txtiCalUrl;
		private System.Windows.Forms.Button btniCalUrl;
		private System.Windows.Forms.Button btnHolidaySave;
		private System.Windows.Forms.Button btnHolidayPrev;
		private System.Windows.Forms.Button btnHolidayNext;
		private System.Windows.Forms.ListView listViewHoliday;
		private System.Windows.Forms.ColumnHeader columnHeaderTxt;
		private System.Windows.Forms.ColumnHeader columnHeaderYmd;
		private SynoTec.CheckBoxCalendar checkBoxCalendar1;
	}
}
