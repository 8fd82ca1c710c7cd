namespace Peldevex {
	partial class CfgViewName {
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
			this.groupBoxView = new System.Windows.Forms.GroupBox();
			this.labelHlp = new System.Windows.Forms.Label();
			this.comboBoxHlp = new System.Windows.Forms.ComboBox();
			this.labelRiy = new System.Windows.Forms.Label();
			this.comboBoxRiy = new System.Windows.Forms.ComboBox();
			this.groupBoxPrint = new System.Windows.Forms.GroupBox();
			this.labelPrtHlp = new System.Windows.Forms.Label();
			this.comboBoxPrtHlp = new System.Windows.Forms.ComboBox();
			this.labelPrtRiy = new System.Windows.Forms.Label();
			this.comboBoxPrtRiy = new System.Windows.Forms.ComboBox();
			this.groupBoxView.SuspendLayout();
			this.groupBoxPrint.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxView
			// 
			this.groupBoxView.Controls.Add(this.labelHlp);
			this.groupBoxView.Controls.Add(this.comboBoxHlp);
			this.groupBoxView.Controls.Add(this.labelRiy);
			this.groupBoxView.Controls.Add(this.comboBoxRiy);
			this.groupBoxView.Location = new System.Drawing.Point(3, 3);
			this.groupBoxView.Name = "groupBoxView";
			this.groupBoxView.Size = new System.Drawing.Size(414, 78);
			this.groupBoxView.TabIndex = 0;
			this.groupBoxView.TabStop = false;
			this.groupBoxView.Text = "スケジュール画面";
			// 
			// labelHlp
			// 
			this.labelHlp.AutoSize = true;
			this.labelHlp.Location = new System.Drawing.Point(6, 22);
			this.labelHlp.Name = "labelHlp";
			this.labelHlp.Text = "ヘルパー名";
			// 
			// comboBoxHlp
			// 
			this.comboBoxHlp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxHlp.Location = new System.Drawing.Point(90, 19);
			this.comboBoxHlp.Name = "comboBoxHlp";
			this.comboBoxHlp.Size = new System.Drawing.Size(180, 20);
			this.comboBoxHlp.TabIndex = 0;
			// 
			// labelRiy
			// 
			this.labelRiy.AutoSize = true;
			this.labelRiy.Location = new System.Drawing.Point(6, 50);
			this.labelRiy.Name = "labelRiy";
			this.labelRiy.Text = "利用者名";
			// 
			// comboBoxRiy
			// 
			this.comboBoxRiy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxRiy.Location = new System.Drawing.Point(90, 47);
			this.comboBoxRiy.Name = "comboBoxRiy";
			this.comboBoxRiy.Size = new System.Drawing.Size(180, 20);
			this.comboBoxRiy.TabIndex = 1;
			// 
			// groupBoxPrint
			// 
			this.groupBoxPrint.Controls.Add(this.labelPrtHlp);
			this.groupBoxPrint.Controls.Add(this.comboBoxPrtHlp);
			this.groupBoxPrint.Controls.Add(this.labelPrtRiy);
			this.groupBoxPrint.Controls.Add(this.comboBoxPrtRiy);
			this.groupBoxPrint.Location = new System.Drawing.Point(3, 87);
			this.groupBoxPrint.Name = "groupBoxPrint";
			this.groupBoxPrint.Size = new System.Drawing.Size(414, 78);
			this.groupBoxPrint.TabIndex = 1;
			this.groupBoxPrint.TabStop = false;
			this.groupBoxPrint.Text = "印刷";
			// 
			// labelPrtHlp
			// 
			this.labelPrtHlp.AutoSize = true;
			this.labelPrtHlp.Location = new System.Drawing.Point(6, 22);
			this.labelPrtHlp.Name = "labelPrtHlp";
			this.labelPrtHlp.Text = "ヘルパー名";
			// 
			// comboBoxPrtHlp
			// 
			this.comboBoxPrtHlp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrtHlp.Location = new System.Drawing.Point(90, 19);
			this.comboBoxPrtHlp.Name = "comboBoxPrtHlp";
			this.comboBoxPrtHlp.Size = new System.Drawing.Size(180, 20);
			this.comboBoxPrtHlp.TabIndex = 0;
			// 
			// labelPrtRiy
			// 
			this.labelPrtRiy.AutoSize = true;
			this.labelPrtRiy.Location = new System.Drawing.Point(6, 50);
			this.labelPrtRiy.Name = "labelPrtRiy";
			this.labelPrtRiy.Text = "利用者名";
			// 
			// comboBoxPrtRiy
			// 
			this.comboBoxPrtRiy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxPrtRiy.Location = new System.Drawing.Point(90, 47);
			this.comboBoxPrtRiy.Name = "comboBoxPrtRiy";
			this.comboBoxPrtRiy.Size = new System.Drawing.Size(180, 20);
			this.comboBoxPrtRiy.TabIndex = 1;
			// 
			// CfgViewName
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxPrint);
			this.Controls.Add(this.groupBoxView);
			this.Name = "CfgViewName";
			this.Size = new System.Drawing.Size(420, 170);
			this.Load += new System.EventHandler(this.CfgViewName_Load);
			this.groupBoxView.ResumeLayout(false);
			this.groupBoxView.PerformLayout();
			this.groupBoxPrint.ResumeLayout(false);
			this.groupBoxPrint.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.GroupBox groupBoxView;
		private System.Windows.Forms.Label labelHlp;
		private System.Windows.Forms.ComboBox comboBoxHlp;
		private System.Windows.Forms.Label labelRiy;
		private System.Windows.Forms.ComboBox comboBoxRiy;
		private System.Windows.Forms.GroupBox groupBoxPrint;
		private System.Windows.Forms.Label labelPrtHlp;
		private System.Windows.Forms.ComboBox comboBoxPrtHlp;
		private System.Windows.Forms.Label labelPrtRiy;
		private System.Windows.Forms.ComboBox comboBoxPrtRiy;
	}
}
