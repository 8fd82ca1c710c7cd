namespace Peldevex {
	partial class CfgViewService {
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.listViewService = new System.Windows.Forms.ListView();
			this.columnHeaderCode = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTxtS = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderTxtL = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderR = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderG = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderB = new System.Windows.Forms.ColumnHeader();
			this.columnHeaderHatch = new System.Windows.Forms.ColumnHeader();
			this.btnColor = new System.Windows.Forms.Button();
			this.btnHatch = new System.Windows.Forms.Button();
			this.colorDialog1 = new System.Windows.Forms.ColorDialog();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(77, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "サービスの表示";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(87, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(330, 1);
			this.label2.TabIndex = 1;
			// 
			// listViewService
			// 
			this.listViewService.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.columnHeaderCode,
			this.columnHeaderTxtS,
			this.columnHeaderTxtL,
			this.columnHeaderR,
			this.columnHeaderG,
			this.columnHeaderB,
			this.columnHeaderHatch});
			this.listViewService.FullRowSelect = true;
			this.listViewService.HideSelection = false;
			this.listViewService.Location = new System.Drawing.Point(3, 24);
			this.listViewService.MultiSelect = false;
			this.listViewService.Name = "listViewService";
			this.listViewService.Size = new System.Drawing.Size(414, 136);
			this.listViewService.TabIndex = 2;
			this.listViewService.UseCompatibleStateImageBehavior = false;
			this.listViewService.View = System.Windows.Forms.View.Details;
			this.listViewService.SelectedIndexChanged += new System.EventHandler(this.listViewService_SelectedIndexChanged);
			this.listViewService.DoubleClick += new System.EventHandler(this.btnHatch_Click);
			// 
			// columnHeaderCode
			// 
			this.columnHeaderCode.Text = "コード";
			this.columnHeaderCode.Width = 48;
			// 
			// columnHeaderTxtS
			// 
			this.columnHeaderTxtS.Text = "略称";
			this.columnHeaderTxtS.Width = 80;
			// 
			// columnHeaderTxtL
			// 
			this.columnHeaderTxtL.Text = "名称";
			this.columnHeaderTxtL.Width = 150;
			// 
			// columnHeaderR
			// 
			this.columnHeaderR.Text = "赤";
			this.columnHeaderR.Width = 30;
			// 
			// columnHeaderG
			// 
			this.columnHeaderG.Text = "緑";
			this.columnHeaderG.Width = 30;
			// 
			// columnHeaderB
			// 
			this.columnHeaderB.Text = "青";
			this.columnHeaderB.Width = 30;
			// 
			// columnHeaderHatch
			// 
			this.columnHeaderHatch.Text = "模様";
			this.columnHeaderHatch.Width = 40;
			// 
			// btnColor
			// 
			this.btnColor.Enabled = false;
			this.btnColor.Location = new System.Drawing.Point(261, 166);
			this.btnColor.Name = "btnColor";
			this.btnColor.Size = new System.Drawing.Size(75, 23);
			this.btnColor.TabIndex = 3;
			this.btnColor.Text = "色...";
			this.btnColor.UseVisualStyleBackColor = true;
			this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
			// 
			// btnHatch
			// 
			this.btnHatch.Enabled = false;
			this.btnHatch.Location = new System.Drawing.Point(342, 166);
			this.btnHatch.Name = "btnHatch";
			this.btnHatch.Size = new System.Drawing.Size(75, 23);
			this.btnHatch.TabIndex = 4;
			this.btnHatch.Text = "模様...";
			this.btnHatch.UseVisualStyleBackColor = true;
			this.btnHatch.Click += new System.EventHandler(this.btnHatch_Click);
			// 
			// colorDialog1
			// 
			this.colorDialog1.FullOpen = true;
			// 
			// CfgViewService
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnHatch);
			this.Controls.Add(this.btnColor);
			this.Controls.Add(this.listViewService);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CfgViewService";
			this.Size = new System.Drawing.Size(420, 195);
			this.Load += new System.EventHandler(this.CfgViewService_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListView listViewService;
		private System.Windows.Forms.ColumnHeader columnHeaderCode;
		private System.Windows.Forms.ColumnHeader columnHeaderTxtS;
		private System.Windows.Forms.ColumnHeader columnHeaderTxtL;
		private System.Windows.Forms.ColumnHeader columnHeaderR;
		private System.Windows.Forms.ColumnHeader columnHeaderG;
		private System.Windows.Forms.ColumnHeader columnHeaderB;
		private System.Windows.Forms.ColumnHeader columnHeaderHatch;
		private System.Windows.Forms.Button btnColor;
		private System.Windows.Forms.Button btnHatch;
		private System.Windows.Forms.ColorDialog colorDialog1;
	}
}
