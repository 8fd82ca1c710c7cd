/*
 * Chooses how helper and user names are shown, separately for the schedule screen and for
 * printing. Load fills each drop-down with the enum members and selects the stored value. Save
 * casts each selected value back to its enum, writing the screen pair to
 * PeldevexUtil.peldevex_config2 and the print pair to PrintSettings.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Model.User;

namespace Peldevex {
	using static SynoTec.Util.SkdBuilder;

	/// <summary>
	/// 名前形式（画面と印刷のヘルパー名・利用者名の表示方法）
	/// </summary>
	public partial class CfgViewName : ExtendedUserControl {
		public CfgViewName() {
			InitializeComponent();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// Before Load runs, the drop-downs have no items, so nothing is written.
			if(!this.isLoaded) {
				return;
			}
			PeldevexUtil.peldevex_config2.HelperViewType = (HlpViewType)this.comboBoxHlp.SelectedValue;
			PeldevexUtil.peldevex_config2.RiyouViewType = (RiyViewType)this.comboBoxRiy.SelectedValue;
			PrintSettings.HelperViewType = (HlpViewType)this.comboBoxPrtHlp.SelectedValue;
			PrintSettings.RiyouViewType = (RiyViewType)this.comboBoxPrtRiy.SelectedValue;
		}

		/// <summary>
		/// 起動時
		/// </summary>
		private void CfgViewName_Load(object sender, EventArgs e) {
			this.isLoaded = true;
			SetItems<HlpViewType>(this.comboBoxHlp, PeldevexUtil.peldevex_config2.HelperViewType);
			SetItems<RiyViewType>(this.comboBoxRiy, PeldevexUtil.peldevex_config2.RiyouViewType);
			SetItems<HlpViewType>(this.comboBoxPrtHlp, PrintSettings.HelperViewType);
			SetItems<RiyViewType>(this.comboBoxPrtRiy, PrintSettings.RiyouViewType);
		}

		/// <summary>
		/// 列挙値を Description の表示名で並べ、現在値を選択する
		/// </summary>
		private static void SetItems<T>(ComboBox combo, T current) {
			// Each item pairs the enum value with the Description text of its field, or with the
			// member name when that field has none.
			var items = Enum.GetValues(typeof(T)).Cast<T>().Select(v => new {
				Name = typeof(T).GetField(v.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)
					.Cast<DescriptionAttribute>().Select(a => a.Description).FirstOrDefault() ?? v.ToString(),
				Value = v
			}).ToList();
			combo.DisplayMember = "Name";
			combo.ValueMember = "Value";
			combo.DataSource = items;
			// The match goes through ValueMember, so the entry whose Value equals current is
			// selected.
			combo.SelectedValue = current;
		}
	}
}
