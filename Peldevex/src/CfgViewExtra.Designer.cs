namespace Peldevex {
	partial class CfgViewExtra {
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
			this.checkBoxTemplate = new System.Windows.Forms.CheckBox();
			this.checkBoxMargin = new System.Windows.Forms.CheckBox();
			this.labelLeft = new System.Windows.Forms.Label();
			this.numericLeft = new System.Windows.Forms.NumericUpDown();
			this.labelRight = new System.Windows.Forms.Label();
			this.numericRight = new System.Windows.Forms.NumericUpDown();
			this.labelTop = new System.Windows.Forms.Label();
			this.numericTop = new System.Windows.Forms.NumericUpDown();
			this.labelBottom = new System.Windows.Forms.Label();
			this.numericBottom = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.numericLeft)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBottom)).BeginInit();
			this.SuspendLayout();
			// 
			// checkBoxTemplate
			// 
			this.checkBoxTemplate.AutoSize = true;
			this.checkBoxTemplate.Location = new System.Drawing.Point(6, 6);
			this.checkBoxTemplate.Name = "checkBoxTemplate";
			this.checkBoxTemplate.TabIndex = 0;
			this.checkBoxTemplate.Text = "印刷テンプレートを使用する";
			this.checkBoxTemplate.UseVisualStyleBackColor = true;
			// 
			// checkBoxMargin
			// 
			this.checkBoxMargin.AutoSize = true;
			this.checkBoxMargin.Location = new System.Drawing.Point(6, 32);
			this.checkBoxMargin.Name = "checkBoxMargin";
			this.checkBoxMargin.TabIndex = 1;
			this.checkBoxMargin.Text = "印刷プレビューの余白を指定する(mm)";
			this.checkBoxMargin.UseVisualStyleBackColor = true;
			this.checkBoxMargin.CheckedChanged += new System.EventHandler(this.checkBoxMargin_CheckedChanged);
			// 
			// labelLeft
			// 
			this.labelLeft.AutoSize = true;
			this.labelLeft.Location = new System.Drawing.Point(24, 61);
			this.labelLeft.Name = "labelLeft";
			this.labelLeft.Text = "左";
			// 
			// numericLeft
			// 
			this.numericLeft.DecimalPlaces = 1;
			this.numericLeft.Location = new System.Drawing.Point(60, 58);
			this.numericLeft.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericLeft.Name = "numericLeft";
			this.numericLeft.Size = new System.Drawing.Size(60, 19);
			this.numericLeft.TabIndex = 2;
			// 
			// labelRight
			// 
			this.labelRight.AutoSize = true;
			this.labelRight.Location = new System.Drawing.Point(24, 87);
			this.labelRight.Name = "labelRight";
			this.labelRight.Text = "右";
			// 
			// numericRight
			// 
			this.numericRight.DecimalPlaces = 1;
			this.numericRight.Location = new System.Drawing.Point(60, 84);
			this.numericRight.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericRight.Name = "numericRight";
			this.numericRight.Size = new System.Drawing.Size(60, 19);
			this.numericRight.TabIndex = 3;
			// 
			// labelTop
			// 
			this.labelTop.AutoSize = true;
			this.labelTop.Location = new System.Drawing.Point(24, 113);
			this.labelTop.Name = "labelTop";
			this.labelTop.Text = "上";
			// 
			// numericTop
			// 
			this.numericTop.DecimalPlaces = 1;
			this.numericTop.Location = new System.Drawing.Point(60, 110);
			this.numericTop.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericTop.Name = "numericTop";
			this.numericTop.Size = new System.Drawing.Size(60, 19);
			this.numericTop.TabIndex = 4;
			// 
			// labelBottom
			// 
			this.labelBottom.AutoSize = true;
			this.labelBottom.Location = new System.Drawing.Point(24, 139);
			this.labelBottom.Name = "labelBottom";
			this.labelBottom.Text = "下";
			// 
			// numericBottom
			// 
			this.numericBottom.DecimalPlaces = 1;
			this.numericBottom.Location = new System.Drawing.Point(60, 136);
			this.numericBottom.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.numericBottom.Name = "numericBottom";
			this.numericBottom.Size = new System.Drawing.Size(60, 19);
			this.numericBottom.TabIndex = 5;
			// 
			// CfgViewExtra
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.checkBoxTemplate);
			this.Controls.Add(this.checkBoxMargin);
			this.Controls.Add(this.labelLeft);
			this.Controls.Add(this.numericLeft);
			this.Controls.Add(this.labelRight);
			this.Controls.Add(this.numericRight);
			this.Controls.Add(this.labelTop);
			this.Controls.Add(this.numericTop);
			this.Controls.Add(this.labelBottom);
			this.Controls.Add(this.numericBottom);
			this.Name = "CfgViewExtra";
			this.Size = new System.Drawing.Size(420, 168);
			this.Load += new System.EventHandler(this.CfgViewExtra_Load);
			((System.ComponentModel.ISupportInitialize)(this.numericLeft)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericBottom)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox checkBoxTemplate;
		private System.Windows.Forms.CheckBox checkBoxMargin;
		private System.Windows.Forms.Label labelLeft;
		private System.Windows.Forms.NumericUpDown numericLeft;
		private System.Windows.Forms.Label labelRight;
		private System.Windows.Forms.NumericUpDown numericRight;
		private System.Windows.Forms.Label labelTop;
		private System.Windows.Forms.NumericUpDown numericTop;
		private System.Windows.Forms.Label labelBottom;
		private System.Windows.Forms.NumericUpDown numericBottom;
	}
}
