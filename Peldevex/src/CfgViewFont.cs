/*
 * Settings page for the system font and the two print font sizes, backed by
 * PeldevexUtil.peldevex_config2 and PrintSettings. Load fills the controls from those settings and
 * marks the page loaded, and Save writes them back only after that. The font box starts with just
 * the saved name and is swapped for the installed font families the first time it gets focus.
 * Changing the font or size redraws a sample string into a bitmap that Load attaches to the
 * picture box, so Load must run before any preview is drawn.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

using SynoTec;

namespace Peldevex {
	using static SynoTec.Util.SkdBuilder;
	/// <summary>
	/// 印刷フォント選択
	/// </summary>
	public partial class CfgViewFont : ExtendedUserControl {
		/// <summary>
		/// 初期化
		/// </summary>
		public CfgViewFont() {
			InitializeComponent();

			// 印刷フォントサイズ
			var size = Enumerable.Range(6, 19).OfType<object>().ToArray();
			// The same boxed array, 6 to 24 (Range starts at 6 and yields 19 values), fills all
			// three size boxes; these boxes are editable, so typed sizes outside that range are
			// still possible.
			this.comboBoxSysSize.Items.AddRange(size);
			this.comboBoxPrintSizeSkd.Items.AddRange(size);
			this.comboBoxPrintSizeMemo.Items.AddRange(size);

			// ドロップイベント
			this.comboBoxSysFont.Enter += new EventHandler((s, e) => {
				// システムにインストールされているフォントリストに更新
				if(this.comboBoxSysFont.Items.Count == 1) {
					// Runs only while the box still holds the single name Load added, so the font
					// scan happens once. Only families with a Regular style are listed, and count
					// tracks positions in that filtered list. index stays -1 when the saved name
					// is not installed, which leaves nothing selected.
					int index = -1;
					int count = 0;
					List<string> font = new List<string>();

					InstalledFontCollection _font = new InstalledFontCollection();
					foreach(FontFamily fonts in _font.Families) {
						if(fonts.IsStyleAvailable(FontStyle.Regular)) {
							font.Add(fonts.Name);
							if(fonts.Name == PeldevexUtil.peldevex_config2.SystemFontName) {
								index = count;
							}
							count++;
						}
					}
					this.comboBoxSysFont.Items.Clear();
					this.comboBoxSysFont.Items.AddRange(font.ToArray());
					this.comboBoxSysFont.SelectedIndex = index;
				}
			});
		}

		/// <summary>
		/// 保存
		/// </summary>
		public override void Save() {
			// Without this guard, a page that was never shown would store its empty control values
			// over the settings.
			if(!this.isLoaded) {
				return;
			}

			float point;
			// A size that doesn't parse leaves point at 0, and 0 is what gets stored.
			float.TryParse(this.comboBoxSysSize.Text, out point);
			PeldevexUtil.peldevex_config2.SystemFontSize = point;
			PeldevexUtil.peldevex_config2.SystemFontName = this.comboBoxSysFont.Text;

			// Print sizes are stored as the raw combo text, unparsed.
			PrintSettings.ScheduleFontSize = this.comboBoxPrintSizeSkd.Text;
			PrintSettings.FreeMemoFontSize = this.comboBoxPrintSizeMemo.Text;
		}


		/// <summary>
		/// 起動時
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CfgViewFont_Load(object sender, EventArgs e) {
			this.isLoaded = true;

			// The bitmap must exist before the size text is set below, because that raises
			// TextChanged and DrawFont paints into pictureBoxSys.Image.
			Bitmap b = new Bitmap(this.pictureBoxSys.Size.Width, this.pictureBoxSys.Size.Height);
			this.pictureBoxSys.Image = b;

			this.comboBoxSysSize.Text = PeldevexUtil.peldevex_config2.SystemFontSize.ToString();
			// The saved name becomes the only item, which is the state the Enter handler checks
			// for; selecting it raises SelectedIndexChanged and draws the first preview.
			this.comboBoxSysFont.Items.Add(PeldevexUtil.peldevex_config2.SystemFontName);
			this.comboBoxSysFont.SelectedIndex = 0;

			this.comboBoxPrintSizeSkd.Text = PrintSettings.ScheduleFontSize;
			this.comboBoxPrintSizeMemo.Text = PrintSettings.FreeMemoFontSize;
		}


		/// <summary>
		/// フォントコンボボックス
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxSysFont_DrawItem(object sender, DrawItemEventArgs e) {
			// 背景描画(デフォルトの背景色で描画)
			e.DrawBackground();
			// 描画する文字列の指定
			ComboBox combo = (ComboBox)sender;
			// Index -1 is the closed box with no selected item, so the current text is drawn
			// instead; every item is drawn in the control's own font, not the font it names.
			string label = (e.Index > -1) ? combo.Items[e.Index].ToString() : combo.Text;
			// Centres the text vertically: bounds 20 high and text 12 high give a paddingTop of 4.
			using(Brush brush = new SolidBrush(e.ForeColor)) {
				// 縦方向の中心が出るように余白部分を計算する
				float paddingTop = (e.Bounds.Height - e.Graphics.MeasureString(label, this.Font).Height) / 2;

				// 文字列描画
				e.Graphics.DrawString(label, this.Font, brush, e.Bounds.X, e.Bounds.Y + paddingTop);
			}
			// フォーカスされていたら四角いフォーカス矩形を描画する
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// フォント編集
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxSysFont_SelectedIndexChanged(object sender, EventArgs e) {
			this.DrawFont();
		}

		/// <summary>
		/// サイズ編集
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void comboBoxSysSize_TextChanged(object sender, EventArgs e) {
			this.DrawFont();
		}


		/// <summary>
		/// フォント描画
		/// </summary>
		private void DrawFont() {
			float point;
			// TextChanged fires on every keystroke, so empty, partial or non-positive sizes are
			// skipped rather than drawn.
			if(!float.TryParse(this.comboBoxSysSize.Text, out point) || point <= 0) {
				return;
			}

			// Drawing changes the bitmap in place, so Refresh at the end is what makes the picture
			// box show the new sample.
			using(Graphics g = Graphics.FromImage(this.pictureBoxSys.Image)) {
				using(Font f = new Font(this.comboBoxSysFont.Text, point, GraphicsUnit.Point)) {
					Rectangle strRect = new Rectangle(0, 0, this.pictureBoxSys.Width, this.pictureBoxSys.Height);
					StringFormat strFormat = new StringFormat();
					strFormat.Alignment = StringAlignment.Center;
					strFormat.LineAlignment = StringAlignment.Center;

					g.Clear(Color.White);
					g.DrawString("文字もじモジ", f, Brushes.Black, strRect, strFormat);
				}
			}
			this.pictureBoxSys.Refresh();
		}

		/// <summary> 
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
		protected override void Dispose(bool disposing) {
			if(disposing && (this.components != null)) {
				if(this.pictureBoxSys.Image != null) {
					this.pictureBoxSys.Image.Dispose();
				}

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
			this.groupBoxSystem = new System.Windows.Forms.GroupBox();
			this.pictureBoxSys = new System.Windows.Forms.PictureBox();
			this.labelSysSample = new System.Windows.Forms.Label();
			this.comboBoxSysSize = new System.Windows.Forms.ComboBox();
			this.labelSysSize = new System.Windows.Forms.Label();
			this.comboBoxSysFont = new System.Windows.Forms.ComboBox();
			this.labelSysFont = new System.Windows.Forms.Label();
			this.groupBoxPrint = new System.Windows.Forms.GroupBox();
			this.comboBoxPrintSizeMemo = new System.Windows.Forms.ComboBox();
			this.labelPrintSizeMemo = new System.Windows.Forms.Label();
			this.comboBoxPrintSizeSkd = new System.Windows.Forms.ComboBox();
			this.labelPrintSizeSkd = new System.Windows.Forms.Label();
			this.groupBoxSystem.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSys)).BeginInit();
			this.groupBoxPrint.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBoxSystem
			// 
			this.groupBoxSystem.Controls.Add(this.pictureBoxSys);
			this.groupBoxSystem.Controls.Add(this.labelSysSample);
			this.groupBoxSystem.Controls.Add(this.comboBoxSysSize);
			this.groupBoxSystem.Controls.Add(this.labelSysSize);
			this.groupBoxSystem.Controls.Add(this.comboBoxSysFont);
			this.groupBoxSystem.Controls.Add(this.labelSysFont);
			this.groupBoxSystem.Location = new System.Drawing.Point(3, 3);
			this.groupBoxSystem.Name = "groupBoxSystem";
			this.groupBoxSystem.Size = new System.Drawing.Size(414, 73);
			this.groupBoxSystem.TabIndex = 0;
			this.groupBoxSystem.TabStop = false;
			this.groupBoxSystem.Text = "システムフォント";
			// 
			// pictureBoxSys
			// 
			this.pictureBoxSys.BackColor = System.Drawing.Color.White;
			this.pictureBoxSys.Location = new System.Drawing.Point(226, 18);
			this.pictureBoxSys.Name = "pictureBoxSys";
			this.pictureBoxSys.Size = new System.Drawing.Size(182, 46);
			this.pictureBoxSys.TabIndex = 5;
			this.pictureBoxSys.TabStop = false;
			// 
			// labelSysSample
			// 
			this.labelSysSample.AutoSize = true;
			this.labelSysSample.Location = new System.Drawing.Point(177, 21);
			this.labelSysSample.Name = "labelSysSample";
			this.labelSysSample.Size = new System.Drawing.Size(43, 12);
			this.labelSysSample.TabIndex = 4;
			this.labelSysSample.Text = "サンプル";
			// 
			// comboBoxSysSize
			// 
			this.comboBoxSysSize.FormattingEnabled = true;
			this.comboBoxSysSize.Location = new System.Drawing.Point(50, 44);
			this.comboBoxSysSize.Name = "comboBoxSysSize";
			this.comboBoxSysSize.Size = new System.Drawing.Size(74, 20);
			this.comboBoxSysSize.TabIndex = 3;
			this.comboBoxSysSize.TextChanged += new System.EventHandler(this.comboBoxSysSize_TextChanged);
			// 
			// labelSysSize
			// 
			this.labelSysSize.AutoSize = true;
			this.labelSysSize.Location = new System.Drawing.Point(6, 47);
			this.labelSysSize.Name = "labelSysSize";
			this.labelSysSize.Size = new System.Drawing.Size(34, 12);
			this.labelSysSize.TabIndex = 2;
			this.labelSysSize.Text = "サイズ";
			// 
			// comboBoxSysFont
			// 
			this.comboBoxSysFont.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxSysFont.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxSysFont.FormattingEnabled = true;
			this.comboBoxSysFont.Location = new System.Drawing.Point(50, 18);
			this.comboBoxSysFont.Name = "comboBoxSysFont";
			this.comboBoxSysFont.Size = new System.Drawing.Size(121, 20);
			this.comboBoxSysFont.TabIndex = 1;
			this.comboBoxSysFont.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxSysFont_DrawItem);
			this.comboBoxSysFont.SelectedIndexChanged += new System.EventHandler(this.comboBoxSysFont_SelectedIndexChanged);
			// 
			// labelSysFont
			// 
			this.labelSysFont.AutoSize = true;
			this.labelSysFont.Location = new System.Drawing.Point(6, 21);
			this.labelSysFont.Name = "labelSysFont";
			this.labelSysFont.Size = new System.Drawing.Size(38, 12);
			this.labelSysFont.TabIndex = 0;
			this.labelSysFont.Text = "フォント";
			// 
			// groupBoxPrint
			// 
			this.groupBoxPrint.Controls.Add(this.comboBoxPrintSizeMemo);
			this.groupBoxPrint.Controls.Add(this.labelPrintSizeMemo);
			this.groupBoxPrint.Controls.Add(this.comboBoxPrintSizeSkd);
			this.groupBoxPrint.Controls.Add(this.labelPrintSizeSkd);
			this.groupBoxPrint.Location = new System.Drawing.Point(3, 82);
			this.groupBoxPrint.Name = "groupBoxPrint";
			this.groupBoxPrint.Size = new System.Drawing.Size(414, 58);
			this.groupBoxPrint.TabIndex = 1;
			this.groupBoxPrint.TabStop = false;
			this.groupBoxPrint.Text = "印刷フォントサイズ";
			// 
			// comboBoxPrintSizeMemo
			// 
			this.comboBoxPrintSizeMemo.FormattingEnabled = true;
			this.comboBoxPrintSizeMemo.Location = new System.Drawing.Point(97, 30);
			this.comboBoxPrintSizeMemo.Name = "comboBoxPrintSizeMemo";
			this.comboBoxPrintSizeMemo.Size = new System.Drawing.Size(74, 20);
			this.comboBoxPrintSizeMemo.TabIndex = 3;
			// 
			// labelPrintSizeMemo
			// 
			this.labelPrintSizeMemo.AutoSize = true;
			this.labelPrintSizeMemo.Location = new System.Drawing.Point(95, 15);
			this.labelPrintSizeMemo.Name = "labelPrintSizeMemo";
			this.labelPrintSizeMemo.Size = new System.Drawing.Size(22, 12);
			this.labelPrintSizeMemo.TabIndex = 2;
			this.labelPrintSizeMemo.Text = "メモ";
			// 
			// comboBoxPrintSizeSkd
			// 
			this.comboBoxPrintSizeSkd.FormattingEnabled = true;
			this.comboBoxPrintSizeSkd.Location = new System.Drawing.Point(8, 30);
			this.comboBoxPrintSizeSkd.Name = "comboBoxPrintSizeSkd";
			this.comboBoxPrintSizeSkd.Size = new System.Drawing.Size(74, 20);
			this.comboBoxPrintSizeSkd.TabIndex = 1;
			// 
			// labelPrintSizeSkd
			// 
			this.labelPrintSizeSkd.AutoSize = true;
			this.labelPrintSizeSkd.Location = new System.Drawing.Point(6, 15);
			this.labelPrintSizeSkd.Name = "labelPrintSizeSkd";
			this.labelPrintSizeSkd.Size = new System.Drawing.Size(61, 12);
			this.labelPrintSizeSkd.TabIndex = 0;
			this.labelPrintSizeSkd.Text = "スケジュール";
			// 
			// CfgViewFont
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxPrint);
			this.Controls.Add(this.groupBoxSystem);
			this.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.Name = "CfgViewFont";
			this.Size = new System.Drawing.Size(420, 195);
			this.Load += new System.EventHandler(this.CfgViewFont_Load);
			this.groupBoxSystem.ResumeLayout(false);
			this.groupBoxSystem.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSys)).EndInit();
			this.groupBoxPrint.ResumeLayout(false);
			this.groupBoxPrint.PerformLayout();
			this.ResumeLayout(false);

		}
		private System.Windows.Forms.GroupBox groupBoxSystem;
		private System.Windows.Forms.Label labelSysFont;
		private System.Windows.Forms.ComboBox comboBoxSysFont;
		private System.Windows.Forms.Label labelSysSize;
		private System.Windows.Forms.ComboBox comboBoxSysSize;
		private System.Windows.Forms.Label labelSysSample;
		/// <summary>
		/// Its Image is the bitmap created in Load and repainted by DrawFont.
		/// </summary>
		private System.Windows.Forms.PictureBox pictureBoxSys;
		private System.Windows.Forms.GroupBox groupBoxPrint;
		private System.Windows.Forms.Label labelPrintSizeSkd;
		private System.Windows.Forms.ComboBox comboBoxPrintSizeSkd;
		private System.Windows.Forms.Label labelPrintSizeMemo;
		private System.Windows.Forms.ComboBox comboBoxPrintSizeMemo;

		#endregion

	}
}
