/*
 * Shows five schedule-display flags from peldevex_config2 as checkboxes, which are filled from the
 * config when the control loads and written back when Save is called. Save does nothing until the
 * load handler has set the isLoaded flag, so the two directions stay in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Peldevex
{
	/// <summary>
	/// Settings page for the schedule display options, each a checkbox mapped one-to-one to a
	/// peldevex_config2 flag.
	/// </summary>
	public class CfgView : ExtendedUserControl
	{
		public CfgView()
		{
			InitializeComponent();
		}

		public override void Save()
		{
			// Before loading, the checkboxes still hold their designer default of unchecked, so
			// saving them would reset every stored flag to false.
			if (!this.isLoaded)
			{
				return;
			}
			SynoTec.PeldevexUtil.peldevex_config2.SatSunBack = this.checkBoxBgr.Checked;
			SynoTec.PeldevexUtil.peldevex_config2.NameBack = this.checkBoxNameBgr.Checked;
			SynoTec.PeldevexUtil.peldevex_config2.ShowBookingTanto = this.checkBoxTanto.Checked;
			SynoTec.PeldevexUtil.peldevex_config2.ShowUserId = this.checkBoxUserId.Checked;
			SynoTec.PeldevexUtil.peldevex_config2.ShowItemId = this.checkBoxItemId.Checked;
		}

		private void CfgView_Load(object sender, EventArgs e)
		{
			// The flag is set before the values are copied, so a later Save writes back what was
			// loaded.
			this.isLoaded = true;
			this.checkBoxBgr.Checked = SynoTec.PeldevexUtil.peldevex_config2.SatSunBack;
			this.checkBoxNameBgr.Checked = SynoTec.PeldevexUtil.peldevex_config2.NameBack;
			this.checkBoxTanto.Checked = SynoTec.PeldevexUtil.peldevex_config2.ShowBookingTanto;
			this.checkBoxUserId.Checked = SynoTec.PeldevexUtil.peldevex_config2.ShowUserId;
			this.checkBoxItemId.Checked = SynoTec.PeldevexUtil.peldevex_config2.ShowItemId;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.groupBoxCalendar = new GroupBox();
			this.checkBoxBgr = new CheckBox();
			this.groupBoxView = new GroupBox();
			this.checkBoxNameBgr = new CheckBox();
			this.checkBoxItemId = new CheckBox();
			this.checkBoxUserId = new CheckBox();
			this.checkBoxTanto = new CheckBox();
			this.groupBoxCalendar.SuspendLayout();
			this.groupBoxView.SuspendLayout();
			base.SuspendLayout();
			this.groupBoxCalendar.Controls.Add(this.checkBoxBgr);
			this.groupBoxCalendar.Location = new Point(3, 3);
			this.groupBoxCalendar.Name = "groupBoxCalendar";
			this.groupBoxCalendar.Size = new Size(414, 43);
			this.groupBoxCalendar.TabIndex = 0;
			this.groupBoxCalendar.TabStop = false;
			this.groupBoxCalendar.Text = "カレンダー";
			this.checkBoxBgr.AutoSize = true;
			this.checkBoxBgr.Location = new Point(6, 18);
			this.checkBoxBgr.Name = "checkBoxBgr";
			this.checkBoxBgr.Size = new Size(134, 16);
			this.checkBoxBgr.TabIndex = 0;
			this.checkBoxBgr.Text = "土日の背景を着色する";
			this.checkBoxBgr.UseVisualStyleBackColor = true;
			this.groupBoxView.Controls.Add(this.checkBoxNameBgr);
			this.groupBoxView.Controls.Add(this.checkBoxItemId);
			this.groupBoxView.Controls.Add(this.checkBoxUserId);
			this.groupBoxView.Controls.Add(this.checkBoxTanto);
			this.groupBoxView.Location = new Point(3, 52);
			this.groupBoxView.Name = "groupBoxView";
			this.groupBoxView.Size = new Size(222, 106);
			this.groupBoxView.TabIndex = 3;
			this.groupBoxView.TabStop = false;
			this.groupBoxView.Text = "特殊表示";
			this.checkBoxNameBgr.AutoSize = true;
			this.checkBoxNameBgr.Location = new Point(10, 84);
			this.checkBoxNameBgr.Name = "checkBoxNameBgr";
			this.checkBoxNameBgr.Size = new Size(146, 16);
			this.checkBoxNameBgr.TabIndex = 3;
			this.checkBoxNameBgr.Text = "名前欄の背景を着色する";
			this.checkBoxNameBgr.UseVisualStyleBackColor = true;
			this.checkBoxItemId.AutoSize = true;
			this.checkBoxItemId.Location = new Point(10, 62);
			this.checkBoxItemId.Name = "checkBoxItemId";
			this.checkBoxItemId.Size = new Size(208, 16);
			this.checkBoxItemId.TabIndex = 2;
			this.checkBoxItemId.Text = "予定項目欄に検索用コードを表示する";
			this.checkBoxItemId.UseVisualStyleBackColor = true;
			this.checkBoxUserId.AutoSize = true;
			this.checkBoxUserId.Location = new Point(10, 40);
			this.checkBoxUserId.Name = "checkBoxUserId";
			this.checkBoxUserId.Size = new Size(198, 16);
			this.checkBoxUserId.TabIndex = 1;
			this.checkBoxUserId.Text = "スケジュールの名前欄にIDを表示する";
			this.checkBoxUserId.UseVisualStyleBackColor = true;
			this.checkBoxTanto.AutoSize = true;
			this.checkBoxTanto.Location = new Point(10, 18);
			this.checkBoxTanto.Name = "checkBoxTanto";
			this.checkBoxTanto.Size = new Size(205, 16);
			this.checkBoxTanto.TabIndex = 0;
			this.checkBoxTanto.Text = "予約済み専任ヘルパーを[]で表示する";
			this.checkBoxTanto.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.groupBoxView);
			base.Controls.Add(this.groupBoxCalendar);
			base.Name = "CfgView";
			base.Size = new Size(420, 195);
			base.Load += this.CfgView_Load;
			this.groupBoxCalendar.ResumeLayout(false);
			this.groupBoxCalendar.PerformLayout();
			this.groupBoxView.ResumeLayout(false);
			this.groupBoxView.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// InitializeComponent never assigns this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		private GroupBox groupBoxCalendar;

		private CheckBox checkBoxBgr;

		private GroupBox groupBoxView;

		private CheckBox checkBoxTanto;

		private CheckBox checkBoxUserId;

		private CheckBox checkBoxItemId;

		private CheckBox checkBoxNameBgr;
	}
}
