/*
 * Edits print layout options held in PrintSettings. Load copies each setting into its control and
 * sets isLoaded; Save converts the control values back to each setting's type, but only if Load
 * has run.
 */
using System;
using System.Windows.Forms;

namespace Peldevex {
	using static SynoTec.Util.SkdBuilder;

	/// <summary>
	/// 印刷形式（カレンダー・日別一覧・タイムラインの体裁）
	/// </summary>
	public partial class CfgViewPrint : ExtendedUserControl {
		public CfgViewPrint() {
			InitializeComponent();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// 開いていないページの既定値で印刷設定を上書きしない
			if(!this.isLoaded) {
				return;
			}
			PrintSettings.DisplayHolidayName = this.checkBoxHoliday.Checked;
			PrintSettings.MoveUpSixthWeek = this.checkBoxSixthWeek.Checked;
			PrintSettings.ViewTimeByHH = this.checkBoxTimeByHH.Checked;
			// The setting is an int flag, and Load treats any nonzero value as checked, so a
			// stored 2 is saved back as 1.
			PrintSettings.ScheduleDivideLine = this.checkBoxDivideLine.Checked ? 1 : 0;
			PrintSettings.BeforeMemoMaxLine = (int)this.numericBeforeMemo.Value;
			// Cell height is kept as a string, so 45 is written as "45".
			PrintSettings.DayCellHeight = ((int)this.numericCellHeight.Value).ToString();
			PrintSettings.ColumnSpan = (int)this.numericColumnSpan.Value;
			PrintSettings.TimeInterval = (int)this.numericTimeInterval.Value;
			// Surrounding spaces are dropped, so " _a " is saved as "_a".
			PrintSettings.LogoNameAppend = this.textBoxLogo.Text.Trim();
		}

		/// <summary>
		/// 起動時
		/// </summary>
		private void CfgViewPrint_Load(object sender, EventArgs e) {
			this.isLoaded = true;
			this.checkBoxHoliday.Checked = PrintSettings.DisplayHolidayName;
			this.checkBoxSixthWeek.Checked = PrintSettings.MoveUpSixthWeek;
			this.checkBoxTimeByHH.Checked = PrintSettings.ViewTimeByHH;
			this.checkBoxDivideLine.Checked = PrintSettings.ScheduleDivideLine != 0;
			SetValue(this.numericBeforeMemo, PrintSettings.BeforeMemoMaxLine);
			int height;
			// If the stored text is not a number, the field keeps its designer default of 10.
			if(int.TryParse(PrintSettings.DayCellHeight, out height)) {
				SetValue(this.numericCellHeight, height);
			}
			SetValue(this.numericColumnSpan, PrintSettings.ColumnSpan);
			SetValue(this.numericTimeInterval, PrintSettings.TimeInterval);
			this.textBoxLogo.Text = PrintSettings.LogoNameAppend;
		}
	}
}
