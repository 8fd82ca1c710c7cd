namespace Peldevex {
	partial class CfgViewItem {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
	}
}
