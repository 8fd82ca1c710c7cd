namespace Peldevex {
	partial class CfgViewPrint {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		private void InitializeComponent() {
			this.checkBoxHoliday = new System.Windows.Forms.CheckBox();
			this.checkBoxSixthWeek = new System.Windows.Forms.CheckBox();
			this.checkBoxTimeByHH = new System.Windows.Forms.CheckBox();
			this.checkBoxDivideLine = new System.Windows.Forms.CheckBox();
			this.labelNumericBeforeMemo = new System.Windows.Forms.Label();
			this.numericBeforeMemo = new System.Windows.Forms.NumericUpDown();
			this.labelNumericCellHeight = new System.Windows.Forms.Label();
			this.numericCellHeight = new System.Windows.Forms.NumericUpDown();
			this.labelNumericColumnSpan = new System.Windows.Forms.Label();
			this.numericColumnSpan = new System.Windows.Forms.NumericUpDown();
			this.labelNumericTimeInterval = new System.Windows.Forms.Label();
			this.numericTimeInterval = new System.Windows.Forms.NumericUpDown();
			this.labelTextBoxLogo = new System.Windows.Forms.Label();
			this.textBoxLogo = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.numericBeforeMemo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCellHeight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericColumnSpan)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTimeInterval)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxHoliday
			// 
			this.checkBoxHoliday.AutoSize = true;
			this.checkBoxHoliday.Location = new System.Drawing.Point(6, 6);
			this.checkBoxHoliday.Name = "checkBoxHoliday";
			this.checkBoxHoliday.TabIndex = 0;
			this.checkBoxHoliday.Text = "祝日名を表示する";
			this.checkBoxHoliday.UseVisualStyleBackColor = true;
			// 
			// checkBoxSixthWeek
			// 
			this.checkBoxSixthWeek.AutoSize = true;
			this.checkBoxSixthWeek.Location = new System.Drawing.Point(6, 30);
			this.checkBoxSixthWeek.Name = "checkBoxSixthWeek";
			this.checkBoxSixthWeek.TabIndex = 1;
			this.checkBoxSixthWeek.Text = "6週目を5週目に詰める";
			this.checkBoxSixthWeek.UseVisualStyleBackColor = true;
			// 
			// checkBoxTimeByHH
			// 
			this.checkBoxTimeByHH.AutoSize = true;
			this.checkBoxTimeByHH.Location = new System.Drawing.Point(6, 54);
			this.checkBoxTimeByHH.Name = "checkBoxTimeByHH";
			this.checkBoxTimeByHH.TabIndex = 2;
			this.checkBoxTimeByHH.Text = "時間を時:分で表示する";
			this.checkBoxTimeByHH.UseVisualStyleBackColor = true;
			// 
			// checkBoxDivideLine
			// 
			this.checkBoxDivideLine.AutoSize = true;
			this.checkBoxDivideLine.Location = new System.Drawing.Point(6, 78);
			this.checkBoxDivideLine.Name = "checkBoxDivideLine";
			this.checkBoxDivideLine.TabIndex = 3;
			this.checkBoxDivideLine.Text = "予定の区切り線を引く";
			this.checkBoxDivideLine.UseVisualStyleBackColor = true;
			// 
			// labelNumericBeforeMemo
			// 
			this.labelNumericBeforeMemo.AutoSize = true;
			this.labelNumericBeforeMemo.Location = new System.Drawing.Point(6, 109);
			this.labelNumericBeforeMemo.Name = "labelNumericBeforeMemo";
			this.labelNumericBeforeMemo.Text = "前回メモの最大行数";
			// 
			// numericBeforeMemo
			// 
			this.numericBeforeMemo.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericBeforeMemo.Location = new System.Drawing.Point(150, 106);
			this.numericBeforeMemo.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.numericBeforeMemo.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
			this.numericBeforeMemo.Name = "numericBeforeMemo";
			this.numericBeforeMemo.Size = new System.Drawing.Size(54, 19);
			this.numericBeforeMemo.TabIndex = 4;
			this.numericBeforeMemo.Value = new decimal(new int[] { 0, 0, 0, 0 });
			// 
			// labelNumericCellHeight
			// 
			this.labelNumericCellHeight.AutoSize = true;
			this.labelNumericCellHeight.Location = new System.Drawing.Point(216, 109);
			this.labelNumericCellHeight.Name = "labelNumericCellHeight";
			this.labelNumericCellHeight.Text = "日の枠の高さ(mm)";
			// 
			// numericCellHeight
			// 
			this.numericCellHeight.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericCellHeight.Location = new System.Drawing.Point(360, 106);
			this.numericCellHeight.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
			this.numericCellHeight.Minimum = new decimal(new int[] { 10, 0, 0, 0 });
			this.numericCellHeight.Name = "numericCellHeight";
			this.numericCellHeight.Size = new System.Drawing.Size(54, 19);
			this.numericCellHeight.TabIndex = 5;
			this.numericCellHeight.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// labelNumericColumnSpan
			// 
			this.labelNumericColumnSpan.AutoSize = true;
			this.labelNumericColumnSpan.Location = new System.Drawing.Point(6, 135);
			this.labelNumericColumnSpan.Name = "labelNumericColumnSpan";
			this.labelNumericColumnSpan.Text = "日別一覧の横並び人数";
			// 
			// numericColumnSpan
			// 
			this.numericColumnSpan.Increment = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericColumnSpan.Location = new System.Drawing.Point(150, 132);
			this.numericColumnSpan.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
			this.numericColumnSpan.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numericColumnSpan.Name = "numericColumnSpan";
			this.numericColumnSpan.Size = new System.Drawing.Size(54, 19);
			this.numericColumnSpan.TabIndex = 6;
			this.numericColumnSpan.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// labelNumericTimeInterval
			// 
			this.labelNumericTimeInterval.AutoSize = true;
			this.labelNumericTimeInterval.Location = new System.Drawing.Point(216, 135);
			this.labelNumericTimeInterval.Name = "labelNumericTimeInterval";
			this.labelNumericTimeInterval.Text = "タイムラインの刻み(分)";
			// 
			// numericTimeInterval
			// 
			this.numericTimeInterval.Increment = new decimal(new int[] { 5, 0, 0, 0 });
			this.numericTimeInterval.Location = new System.Drawing.Point(360, 132);
			this.numericTimeInterval.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
			this.numericTimeInterval.Minimum = new decimal(new int[] { 5, 0, 0, 0 });
			this.numericTimeInterval.Name = "numericTimeInterval";
			this.numericTimeInterval.Size = new System.Drawing.Size(54, 19);
			this.numericTimeInterval.TabIndex = 7;
			this.numericTimeInterval.Value = new decimal(new int[] { 5, 0, 0, 0 });
			// 
			// labelTextBoxLogo
			// 
			this.labelTextBoxLogo.AutoSize = true;
			this.labelTextBoxLogo.Location = new System.Drawing.Point(6, 161);
			this.labelTextBoxLogo.Name = "labelTextBoxLogo";
			this.labelTextBoxLogo.Text = "タイトル画像の接尾辞";
			// 
			// textBoxLogo
			// 
			this.textBoxLogo.Location = new System.Drawing.Point(150, 158);
			this.textBoxLogo.Name = "textBoxLogo";
			this.textBoxLogo.Size = new System.Drawing.Size(100, 19);
			this.textBoxLogo.TabIndex = 8;
			// 
			// CfgViewPrint
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxHoliday);
			this.Controls.Add(this.checkBoxSixthWeek);
			this.Controls.Add(this.checkBoxTimeByHH);
			this.Controls.Add(this.checkBoxDivideLine);
			this.Controls.Add(this.labelNumericBeforeMemo);
			this.Controls.Add(this.numericBeforeMemo);
			this.Controls.Add(this.labelNumericCellHeight);
			this.Controls.Add(this.numericCellHeight);
			this.Controls.Add(this.labelNumericColumnSpan);
			this.Controls.Add(this.numericColumnSpan);
			this.Controls.Add(this.labelNumericTimeInterval);
			this.Controls.Add(this.numericTimeInterval);
			this.Controls.Add(this.labelTextBoxLogo);
			this.Controls.Add(this.textBoxLogo);
			this.Name = "CfgViewPrint";
			this.Size = new System.Drawing.Size(420, 185);
			this.Load += new System.EventHandler(this.CfgViewPrint_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericBeforeMemo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericCellHeight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericColumnSpan)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTimeInterval)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox checkBoxHoliday;
		private System.Windows.Forms.CheckBox checkBoxSixthWeek;
		private System.Windows.Forms.CheckBox checkBoxTimeByHH;
		private System.Windows.Forms.CheckBox checkBoxDivideLine;
		private System.Windows.Forms.Label labelNumericBeforeMemo;
		private System.Windows.Forms.NumericUpDown numericBeforeMemo;
		private System.Windows.Forms.Label labelNumericCellHeight;
		private System.Windows.Forms.NumericUpDown numericCellHeight;
		private System.Windows.Forms.Label labelNumericColumnSpan;
		private System.Windows.Forms.NumericUpDown numericColumnSpan;
		private System.Windows.Forms.Label labelNumericTimeInterval;
		private System.Windows.Forms.NumericUpDown numericTimeInterval;
		private System.Windows.Forms.Label labelTextBoxLogo;
		private System.Windows.Forms.TextBox textBoxLogo;
	}
}
