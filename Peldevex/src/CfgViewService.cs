/*
 * A settings page that shows each service with its display colour and pattern, and lets the user
 * change one row at a time. Load fills the list from the first list that MasterService.InitSrvList
 * returns, paints each row and sets isLoaded. The colour button writes new R/G/B text into columns
 * 3 to 5, and Cfg4Hatch gets the selected row itself. Save reads columns 3 to 6 back as bytes, so
 * the row text is the only place edits are kept until then.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SynoTec;
using SynoTec.Util;

namespace Peldevex {
	/// <summary>
	/// 支援サービスの表示色・模様
	/// 一覧の列は コード・略称・名称・赤・緑・青・模様 の順 (Cfg4Hatch が SubItems[3]～[6] を使う)。
	/// </summary>
	public partial class CfgViewService : ExtendedUserControl {
		public CfgViewService() {
			InitializeComponent();
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// 開いていないページは一覧が空なので何も書かない
			if(!this.isLoaded) {
				return;
			}
			// The R/G/B text is written from byte values, both here and by the colour button, so
			// it parses back within 0 to 255; byte.Parse throws on any other text.
			foreach(ListViewItem item in this.listViewService.Items) {
				VariousService.UpdateService(item.Text, item.SubItems[1].Text,
					byte.Parse(item.SubItems[3].Text), byte.Parse(item.SubItems[4].Text),
					byte.Parse(item.SubItems[5].Text), byte.Parse(item.SubItems[6].Text));
			}
			// Rebuilt once, after every row has been written.
			PeldevexCache.BuildServiceCache();
		}

		/// <summary>
		/// 起動時
		/// </summary>
		private void CfgViewService_Load(object sender, EventArgs e) {
			this.isLoaded = true;

			this.listViewService.BeginUpdate();
			foreach(var srv in MasterService.InitSrvList()[0]) {
				var item = new ListViewItem(new string[] {
					srv.code, srv.txtS, srv.txtL,
					srv.red.ToString(), srv.green.ToString(), srv.blue.ToString(), srv.hatch.ToString()
				});
				SetColor(item, Color.FromArgb(srv.red, srv.green, srv.blue));
				this.listViewService.Items.Add(item);
			}
			this.listViewService.EndUpdate();
		}

		private void listViewService_SelectedIndexChanged(object sender, EventArgs e) {
			// Both handlers check the count again, so they do nothing unless exactly one row is
			// selected.
			this.btnColor.Enabled = this.listViewService.SelectedItems.Count == 1;
			this.btnHatch.Enabled = this.listViewService.SelectedItems.Count == 1;
		}

		/// <summary>
		/// 色の変更
		/// </summary>
		private void btnColor_Click(object sender, EventArgs e) {
			if(this.listViewService.SelectedItems.Count != 1) return;
			var item = this.listViewService.SelectedItems[0];
			this.colorDialog1.Color = item.BackColor;
			if(this.colorDialog1.ShowDialog() != DialogResult.OK) return;
			var c = this.colorDialog1.Color;
			item.SubItems[3].Text = c.R.ToString();
			item.SubItems[4].Text = c.G.ToString();
			item.SubItems[5].Text = c.B.ToString();
			// Rebuilding the colour from R, G and B sets alpha to 255, so any alpha in the
			// dialog's colour is dropped.
			SetColor(item, Color.FromArgb(c.R, c.G, c.B));
		}

		/// <summary>
		/// 行をサービスの色で塗る（暗い色の文字は白）
		/// </summary>
		private static void SetColor(ListViewItem item, Color c) {
			item.BackColor = c;
			// GetBrightness is the HSL lightness, (max + min) / 2 on a 0 to 1 scale. Navy
			// (0,0,128) gives about 0.25, so the text is white. Pure blue (0,0,255) gives 0.5,
			// which is not below 0.5, so the text is black.
			item.ForeColor = c.GetBrightness() < 0.5f ? Color.White : Color.Black;
		}

		/// <summary>
		/// 模様の変更
		/// </summary>
		private void btnHatch_Click(object sender, EventArgs e) {
			if(this.listViewService.SelectedItems.Count != 1) return;
			// The dialog's result is not checked. Whatever Cfg4Hatch leaves in the item's columns
			// is what Save reads later.
			using(var dlg = new Cfg4Hatch(this.listViewService.SelectedItems[0])) {
				dlg.ShowDialog();
			}
		}
	}
}
