/*
 * Print item settings page with ten check boxes, each paired with one PrintSettings flag. Load
 * copies every flag into its box and sets isLoaded. Save copies each box back into the same flag
 * and does nothing if Load never ran. Adding an option needs a check box in InitializeComponent
 * plus one matching line in each of Load and Save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using static SynoTec.Util.SkdBuilder;

namespace Peldevex {
	/// <summary>
	/// 印刷項目コントロール
	/// </summary>
	public partial class CfgViewItem : ExtendedUserControl {
		/// <summary>
		/// 初期化
		/// </summary>
		public CfgViewItem() {
			InitializeComponent();
		}


		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// Skipping until Load has run keeps the unchecked designer defaults from overwriting
			// every flag with false.
			if(!this.isLoaded) {
				return;
			}

			// Each box writes back to the property Load read it from; keep the two lists in the
			// same pairing.
			PrintSettings.DisplayServiceHours = this.checkBoxTime.Checked;
			PrintSettings.DisplayServiceType = this.checkBoxService.Checked;
			PrintSettings.DisplayBeforeMemo = this.checkBoxBeforeMemo.Checked;
			PrintSettings.DisplayFreeMemo = this.checkBoxFreeMemo.Checked;
			PrintSettings.DisplayAllHelpers = this.checkBoxHelper.Checked;
			PrintSettings.DisplayDokoHelpers = this.checkBoxDoko.Checked;
			PrintSettings.DisplayGroupByName = this.checkBoxInc.Checked;
			PrintSettings.DisplayServiceTotal = this.checkBoxTotal.Checked;
			PrintSettings.DisplaySeparateOtherSum = this.checkBoxOthHlp.Checked;
			// Unlike the Display flags, true here means helper names are hidden, as the box
			// caption says.
			PrintSettings.UnDisplayHelpers = this.checkBoxUnHlp.Checked;
		}


		/// <summary>
		/// 起動時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CfgViewItem_Load(object sender, EventArgs e) {
			// Save relies on this flag to know the boxes now hold the real settings.
			this.isLoaded = true;

			this.checkBoxTime.Checked = PrintSettings.DisplayServiceHours;
			this.checkBoxService.Checked = PrintSettings.DisplayServiceType;
			this.checkBoxBeforeMemo.Checked = PrintSettings.DisplayBeforeMemo;
			this.checkBoxFreeMemo.Checked = PrintSettings.DisplayFreeMemo;
			this.checkBoxHelper.Checked = PrintSettings.DisplayAllHelpers;
			this.checkBoxDoko.Checked = PrintSettings.DisplayDokoHelpers;
			this.checkBoxInc.Checked = PrintSettings.DisplayGroupByName;
			this.checkBoxTotal.Checked = PrintSettings.DisplayServiceTotal;
			this.checkBoxOthHlp.Checked = PrintSettings.DisplaySeparateOtherSum;
			this.checkBoxUnHlp.Checked = PrintSettings.UnDisplayHelpers;
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			// components holds toolTip1, so disposing it also releases the tooltip.
			if(disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary> 
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.checkBoxUnHlp = new System.Windows.Forms.CheckBox();
			this.checkBoxOthHlp = new System.Windows.Forms.CheckBox();
			this.checkBoxTotal = new System.Windows.Forms.CheckBox();
			this.checkBoxInc = new System.Windows.Forms.CheckBox();
			this.checkBoxDoko = new System.Windows.Forms.CheckBox();
			this.checkBoxHelper = new System.Windows.Forms.CheckBox();
			this.checkBoxFreeMemo = new System.Windows.Forms.CheckBox();
			this.checkBoxBeforeMemo = new System.Windows.Forms.CheckBox();
			this.checkBoxService = new System.Windows.Forms.CheckBox();
			this.checkBoxTime = new System.Windows.Forms.CheckBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(4, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(53, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "表示項目";
			// 
			// label2
			// 
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label2.Location = new System.Drawing.Point(63, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(354, 1);
			this.label2.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Window;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.checkBoxUnHlp);
			this.panel1.Controls.Add(this.checkBoxOthHlp);
			this.panel1.Controls.Add(this.checkBoxTotal);
			this.panel1.Controls.Add(this.checkBoxInc);
			this.panel1.Controls.Add(this.checkBoxDoko);
			this.panel1.Controls.Add(this.checkBoxHelper);
			this.panel1.Controls.Add(this.checkBoxFreeMemo);
			this.panel1.Controls.Add(this.checkBoxBeforeMemo);
			this.panel1.Controls.Add(this.checkBoxService);
			this.panel1.Controls.Add(this.checkBoxTime);
			this.panel1.Location = new System.Drawing.Point(3, 31);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(414, 161);
			this.panel1.TabIndex = 2;
			// 
			// checkBoxUnHlp
			// 
			this.checkBoxUnHlp.Location = new System.Drawing.Point(219, 47);
			this.checkBoxUnHlp.Name = "checkBoxUnHlp";
			this.checkBoxUnHlp.Size = new System.Drawing.Size(185, 16);
			this.checkBoxUnHlp.TabIndex = 9;
			this.checkBoxUnHlp.Text = "ヘルパー名を非表示にする(強制)";
			this.toolTip1.SetToolTip(this.checkBoxUnHlp, "利用者スケジュールに対して有効になります。\r\nスケジュールリスト形式は除きます。");
			this.checkBoxUnHlp.UseVisualStyleBackColor = true;
			// 
			// checkBoxOthHlp
			// 
			this.checkBoxOthHlp.Location = new System.Drawing.Point(236, 25);
			this.checkBoxOthHlp.Name = "checkBoxOthHlp";
			this.checkBoxOthHlp.Size = new System.Drawing.Size(168, 16);
			this.checkBoxOthHlp.TabIndex = 8;
			this.checkBoxOthHlp.Text = "ヘルパーその他を分ける";
			this.toolTip1.SetToolTip(this.checkBoxOthHlp, "サービスの合計時間からヘルパーその他項目を分けて表示します。");
			this.checkBoxOthHlp.UseVisualStyleBackColor = true;
			// 
			// checkBoxTotal
			// 
			this.checkBoxTotal.Location = new System.Drawing.Point(219, 3);
			this.checkBoxTotal.Name = "checkBoxTotal";
			this.checkBoxTotal.Size = new System.Drawing.Size(185, 16);
			this.checkBoxTotal.TabIndex = 7;
			this.checkBoxTotal.Text = "時間集計を表示する";
			this.toolTip1.SetToolTip(this.checkBoxTotal, "サービスの合計時間を表示します。");
			this.checkBoxTotal.UseVisualStyleBackColor = true;
			// 
			// checkBoxInc
			// 
			this.checkBoxInc.Location = new System.Drawing.Point(3, 135);
			this.checkBoxInc.Name = "checkBoxInc";
			this.checkBoxInc.Size = new System.Drawing.Size(185, 16);
			this.checkBoxInc.TabIndex = 6;
			this.checkBoxInc.Text = "名前でグループ表示する";
			this.toolTip1.SetToolTip(this.checkBoxInc, "同じユーザーをまとめて表示します。リスト形式用。");
			this.checkBoxInc.UseVisualStyleBackColor = true;
			// 
			// checkBoxDoko
			// 
			this.checkBoxDoko.Location = new System.Drawing.Point(3, 113);
			this.checkBoxDoko.Name = "checkBoxDoko";
			this.checkBoxDoko.Size = new System.Drawing.Size(185, 16);
			this.checkBoxDoko.TabIndex = 5;
			this.checkBoxDoko.Text = "同行ヘルパーを表示する";
			this.toolTip1.SetToolTip(this.checkBoxDoko, "同行ヘルパーを表示します。\r\nヘルパーのカレンダー形式およびリスト形式用。");
			this.checkBoxDoko.UseVisualStyleBackColor = true;
			// 
			// checkBoxHelper
			// 
			this.checkBoxHelper.Location = new System.Drawing.Point(3, 91);
			this.checkBoxHelper.Name = "checkBoxHelper";
			this.checkBoxHelper.Size = new System.Drawing.Size(185, 16);
			this.checkBoxHelper.TabIndex = 4;
			this.checkBoxHelper.Text = "全ヘルパーを表示する(3名以上)";
			this.toolTip1.SetToolTip(this.checkBoxHelper, "ヘルパーを省略表記しないで表示します。\r\nヘルパーが2名までの場合は省略表記しないため不要です。");
			this.checkBoxHelper.UseVisualStyleBackColor = true;
			// 
			// checkBoxFreeMemo
			// 
			this.checkBoxFreeMemo.Location = new System.Drawing.Point(3, 69);
			this.checkBoxFreeMemo.Name = "checkBoxFreeMemo";
			this.checkBoxFreeMemo.Size = new System.Drawing.Size(185, 16);
			this.checkBoxFreeMemo.TabIndex = 3;
			this.checkBoxFreeMemo.Text = "フリーメモを表示する";
			this.toolTip1.SetToolTip(this.checkBoxFreeMemo, "フリーメモを表示します。カレンダー形式用。");
			this.checkBoxFreeMemo.UseVisualStyleBackColor = true;
			// 
			// checkBoxBeforeMemo
			// 
			this.checkBoxBeforeMemo.Location = new System.Drawing.Point(3, 47);
			this.checkBoxBeforeMemo.Name = "checkBoxBeforeMemo";
			this.checkBoxBeforeMemo.Size = new System.Drawing.Size(185, 16);
			this.checkBoxBeforeMemo.TabIndex = 2;
			this.checkBoxBeforeMemo.Text = "事前メモを表示する";
			this.toolTip1.SetToolTip(this.checkBoxBeforeMemo, "スケジュールの事前メモを表示します。");
			this.checkBoxBeforeMemo.UseVisualStyleBackColor = true;
			// 
			// checkBoxService
			// 
			this.checkBoxService.Location = new System.Drawing.Point(3, 25);
			this.checkBoxService.Name = "checkBoxService";
			this.checkBoxService.Size = new System.Drawing.Size(185, 16);
			this.checkBoxService.TabIndex = 1;
			this.checkBoxService.Text = "サービスタイプを表示する";
			this.toolTip1.SetToolTip(this.checkBoxService, "サービスの種別を表示します。");
			this.checkBoxService.UseVisualStyleBackColor = true;
			// 
			// checkBoxTime
			// 
			this.checkBoxTime.Location = new System.Drawing.Point(3, 3);
			this.checkBoxTime.Name = "checkBoxTime";
			this.checkBoxTime.Size = new System.Drawing.Size(185, 16);
			this.checkBoxTime.TabIndex = 0;
			this.checkBoxTime.Text = "時間数を表示する";
			this.toolTip1.SetToolTip(this.checkBoxTime, "サービスの利用時間を表示します。");
			this.checkBoxTime.UseVisualStyleBackColor = true;
			// 
			// CfgViewItem
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "CfgViewItem";
			this.Size = new System.Drawing.Size(420, 195);
			this.Load += new System.EventHandler(this.CfgViewItem_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.CheckBox checkBoxTime;
		private System.Windows.Forms.CheckBox checkBoxService;
		private System.Windows.Forms.CheckBox checkBoxBeforeMemo;
		private System.Windows.Forms.CheckBox checkBoxFreeMemo;
		private System.Windows.Forms.CheckBox checkBoxHelper;
		private System.Windows.Forms.CheckBox checkBoxDoko;
		private System.Windows.Forms.CheckBox checkBoxInc;
		private System.Windows.Forms.CheckBox checkBoxTotal;
		private System.Windows.Forms.CheckBox checkBoxOthHlp;
		/// <summary>
		/// It is created with components as its container, which is how Dispose reaches it.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.CheckBox checkBoxUnHlp;

		#endregion
	}
}
