/*
 * Option page for the print template and the preview margins. The Load handler marks the page
 * loaded and copies PrintSettings and PrintPreviewSettings into the controls, and Save copies them
 * back only after that has happened.
 */
using System;
using System.Windows.Forms;

namespace Peldevex {
	using static SynoTec.Util.SkdBuilder;

	/// <summary>
	/// 実験的実装（印刷テンプレートの使用、印刷プレビューの余白）
	/// </summary>
	public partial class CfgViewExtra : ExtendedUserControl {
		public CfgViewExtra() {
			InitializeComponent();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// A page that was never opened still holds designer defaults, which would overwrite
			// the stored settings.
			if(!this.isLoaded) {
				return;
			}
			PrintSettings.UsePrintTemplate = this.checkBoxTemplate.Checked;
			PrintPreviewSettings.UseMargin = this.checkBoxMargin.Checked;
			// Margins are saved even while the margin box is off; 12.5 in the field is stored as
			// 12.5f.
			PrintPreviewSettings.MarginLeft = (float)this.numericLeft.Value;
			PrintPreviewSettings.MarginRight = (float)this.numericRight.Value;
			PrintPreviewSettings.MarginTop = (float)this.numericTop.Value;
			PrintPreviewSettings.MarginBottom = (float)this.numericBottom.Value;
		}

		/// <summary>
		/// 起動時
		/// </summary>
		private void CfgViewExtra_Load(object sender, EventArgs e) {
			this.isLoaded = true;
			this.checkBoxTemplate.Checked = PrintSettings.UsePrintTemplate;
			this.checkBoxMargin.Checked = PrintPreviewSettings.UseMargin;
			SetValue(this.numericLeft, (decimal)PrintPreviewSettings.MarginLeft);
			SetValue(this.numericRight, (decimal)PrintPreviewSettings.MarginRight);
			SetValue(this.numericTop, (decimal)PrintPreviewSettings.MarginTop);
			SetValue(this.numericBottom, (decimal)PrintPreviewSettings.MarginBottom);
			// Setting Checked raises CheckedChanged only when the value changes, so without this
			// call a stored false would leave the margin fields enabled.
			checkBoxMargin_CheckedChanged(this, EventArgs.Empty);
		}

		private void checkBoxMargin_CheckedChanged(object sender, EventArgs e) {
			this.numericLeft.Enabled = this.checkBoxMargin.Checked;
			this.numericRight.Enabled = this.checkBoxMargin.Checked;
			this.numericTop.Enabled = this.checkBoxMargin.Checked;
			this.numericBottom.Enabled = this.checkBoxMargin.Checked;
		}
	}
}
