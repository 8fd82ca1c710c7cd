namespace Peldevex {
	partial class CfgViewFont {
		/// <summary> 
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components = null;



	}
}
