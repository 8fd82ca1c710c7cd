/*
 * Settings page that fills its check box and minutes box from two shared config objects when the
 * control loads, and writes them back when Save is called. The Load handler sets isLoaded, which
 * Save checks, so Save does nothing until the page has been shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Peldevex
{
	/// <summary>
	/// Settings page for hiding the login screen and for the inactivity minutes before automatic
	/// shutdown.
	/// </summary>
	public class CfgOtherSecurity : ExtendedUserControl
	{
		public CfgOtherSecurity()
		{
			InitializeComponent();
		}

		public override void Save()
		{
			// Without a Load the controls were never filled from config, so saving them would
			// overwrite stored values with blank defaults.
			if (!this.isLoaded)
			{
				return;
			}
			int n;
			// Text that does not parse leaves n at 0, which stores the shutdown as disabled.
			Int32.TryParse(this.textBoxAutoLock.Text, out n);
			// The hide flag is written to both config objects so the check on Load, which needs
			// both true, reads back the same value.
			SynoTec.PeldevexUtil.peldevex_config2.HideLogin = (SynoTec.PeldevexUtil.peldevex_config.HideLogin = this.checkBoxHideLogin.Checked);
			SynoTec.PeldevexUtil.peldevex_config2.MinForAutoLock = n;
		}

		private void CfgOtherSecurity_Load(object sender, EventArgs e)
		{
			this.isLoaded = true;
			// This is checked only when both configs hold true, so if they disagree it shows
			// unchecked and the next Save writes false to both.
			this.checkBoxHideLogin.Checked = (SynoTec.PeldevexUtil.peldevex_config.HideLogin && SynoTec.PeldevexUtil.peldevex_config2.HideLogin);
			this.textBoxAutoLock.Text = SynoTec.PeldevexUtil.peldevex_config2.MinForAutoLock.ToString();
			// Users without manage_settings_core see the flag but cannot change it; Save still writes
			// its current value.
			if (!SynoTec.PeldevexRoleManager.CurrentUserCan(SynoTec.KOps.manage_settings_core))
			{
				this.checkBoxHideLogin.Enabled = false;
			}
		}

		private void buttonAutoLock_Click(object sender, EventArgs e)
		{
			// Zero is the same value Save stores for text that does not parse.
			this.textBoxAutoLock.Text = "0";
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Attaches the Load and Click handlers, so this must run before the control is shown for
		/// isLoaded to be set.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.checkBoxHideLogin = new CheckBox();
			this.groupBoxAutoLock = new GroupBox();
			this.buttonAutoLock = new Button();
			this.textBoxAutoLock = new TextBox();
			this.labelAutoLock = new Label();
			this.groupBoxAutoLock.SuspendLayout();
			base.SuspendLayout();
			this.label1.AutoSize = true;
			this.label1.Location = new Point(4, 3);
			this.label1.Name = "label1";
			this.label1.Size = new Size(56, 12);
			this.label1.TabIndex = 0;
			this.label1.Text = "セキュリティ";
			this.label2.BorderStyle = BorderStyle.FixedSingle;
			this.label2.Location = new Point(66, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(351, 1);
			this.label2.TabIndex = 1;
			this.checkBoxHideLogin.AutoSize = true;
			this.checkBoxHideLogin.Location = new Point(6, 27);
			this.checkBoxHideLogin.Name = "checkBoxHideLogin";
			this.checkBoxHideLogin.Size = new Size(302, 16);
			this.checkBoxHideLogin.TabIndex = 2;
			this.checkBoxHideLogin.Text = "ログイン画面を非表示にする（すべて管理者扱いになります）";
			this.checkBoxHideLogin.UseVisualStyleBackColor = true;
			this.groupBoxAutoLock.Controls.Add(this.buttonAutoLock);
			this.groupBoxAutoLock.Controls.Add(this.textBoxAutoLock);
			this.groupBoxAutoLock.Controls.Add(this.labelAutoLock);
			this.groupBoxAutoLock.Location = new Point(3, 58);
			this.groupBoxAutoLock.Name = "groupBoxAutoLock";
			this.groupBoxAutoLock.Size = new Size(414, 45);
			this.groupBoxAutoLock.TabIndex = 3;
			this.groupBoxAutoLock.TabStop = false;
			this.groupBoxAutoLock.Text = "無操作自動終了";
			this.buttonAutoLock.Location = new Point(348, 13);
			this.buttonAutoLock.Name = "buttonAutoLock";
			this.buttonAutoLock.Size = new Size(50, 23);
			this.buttonAutoLock.TabIndex = 2;
			this.buttonAutoLock.Text = "無効化";
			this.buttonAutoLock.UseVisualStyleBackColor = true;
			this.buttonAutoLock.Click += this.buttonAutoLock_Click;
			this.textBoxAutoLock.ImeMode = ImeMode.Off;
			this.textBoxAutoLock.Location = new Point(6, 17);
			this.textBoxAutoLock.Name = "textBoxAutoLock";
			this.textBoxAutoLock.Size = new Size(68, 19);
			this.textBoxAutoLock.TabIndex = 1;
			this.labelAutoLock.AutoSize = true;
			this.labelAutoLock.Location = new Point(80, 21);
			this.labelAutoLock.Name = "labelAutoLock";
			this.labelAutoLock.Size = new Size(251, 12);
			this.labelAutoLock.TabIndex = 0;
			this.labelAutoLock.Text = "時間 (分)　　1分以上で有効になります (要再起動)";
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.Controls.Add(this.groupBoxAutoLock);
			base.Controls.Add(this.checkBoxHideLogin);
			base.Controls.Add(this.label2);
			base.Controls.Add(this.label1);
			base.Name = "CfgOtherSecurity";
			base.Size = new Size(420, 195);
			base.Load += this.CfgOtherSecurity_Load;
			this.groupBoxAutoLock.ResumeLayout(false);
			this.groupBoxAutoLock.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}

		private System.ComponentModel.IContainer components;

		private Label label1;

		private Label label2;

		private CheckBox checkBoxHideLogin;

		private GroupBox groupBoxAutoLock;

		private Label labelAutoLock;

		private TextBox textBoxAutoLock;

		private Button buttonAutoLock;
	}
}
