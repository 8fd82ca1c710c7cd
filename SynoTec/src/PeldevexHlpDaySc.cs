using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SynoTec
{
	/// <summary>
	/// 前日予定表（ヘルパー単位）
	/// </summary>
	//parasoft-begin-suppress METRICS-72 "Number of classes coupled to a particular class should be limited."
	//parasoft-begin-suppress METRICS-74 "Number of lines of code in a file."
	public class PeldevexHlpDaySc : UserControl
	{
		//
		// 定数定義
		//
		private const int HELPER_WIDTH = 80;						// ヘルパー名幅
		private const int CEL_WIDTH = 120;							// 予定枠幅
		private const int CEL_HEIGHT = 20;							// 予定枠高さ


		//
		// インスタンス変数
		//
		private List<DayScItem> item;
		private Rectangle selected_rct;

		/// <summary>
		///  必要なデザイナ変数です。
		/// </summary>
		private IContainer components;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PeldevexHlpDaySc()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 読込時
		/// </summary>
		private void PeldevexHlpDaySc_Load(object sender, EventArgs e)
		{
			// 初期設定
			InitData();

			// ヘルパー名を表示（暫定）
			for (int i = 0; i < 10; i++)
			{
				// Ten placeholder bands with empty names are added on load, so bands added later
				// start at index 10.
				AddHelper(i, "");
			}
		}

		/// <summary>
		/// 初期設定
		/// </summary>
		public void InitData()
		{
			// ワークを初期化する
			item = new List<DayScItem>();
			selected_rct = Rectangle.Empty;
		}

		/// <summary>
		/// 表示するヘルパーを追加
		/// </summary>
		public void AddHelper(int id, string name)
		{
			// The new band goes under all existing ones; its index in item is also its row
			// position.
			int offset = item.Count;

			// インフォメーションエリアを追加
			DayScItem dayItem = new DayScItem();
			dayItem.id = id;
			dayItem.hlp = name;
			// Each worker band is two rows tall, so with CEL_HEIGHT 20 the third band (offset 2)
			// starts at y = 80 and spans 80 to 120.
			dayItem.rct = new Rectangle(0, offset * CEL_HEIGHT * 2, HELPER_WIDTH + CEL_WIDTH * 5, CEL_HEIGHT * 2);

			// ヘルパー名枠設定
			for (int i = 0; i < 2; i++)
			{
				// 予定枠設定
				for (int j = 0; j < 5; j++)
				{
					dayItem.cel[i * 5 + j] = new DayScItemCel();
					// Ten cells fill two rows of five left to right; cell index 7 is row 1, column
					// 2, at x = 80 + 2*120 = 320.
					dayItem.cel[i * 5 + j].rct = new Rectangle(HELPER_WIDTH + j * CEL_WIDTH, (offset * 2 + i) * CEL_HEIGHT, CEL_WIDTH, CEL_HEIGHT);
				}
			}

			// 枠を保存
			this.item.Add(dayItem);

			// 再描画する
			Size = new Size(HELPER_WIDTH + CEL_WIDTH * 5, (offset + 1) * CEL_HEIGHT * 2);
		}

		/// <summary>
		/// スケジュール予定を追加
		/// </summary>
		public void AddScd(int h, int scdsub, string txt, int r, int g, int b)
		{
			// num counts filled cells and also indexes the next free one, so an eleventh entry for
			// one worker runs past the ten-cell array and throws.
			int n = item[h].num;

			// 予定データを追加
			item[h].cel[n].scdsub = scdsub;
			item[h].cel[n].txt = txt;
			// Each component must be 0 to 255 or FromArgb throws.
			item[h].cel[n].rgb = Color.FromArgb(r, g, b);
			item[h].num++;
		}

		/// <summary>
		/// マウスダウン時
		/// </summary>
		private void PeldevexHlpDaySc_MouseDown(object sender, MouseEventArgs e)
		{
			// 何もしない。
		}

		/// <summary>
		/// スケジュールを選択
		/// </summary>
		public int GetSelectedScdsub(MouseEventArgs e)
		{
			// 当初の予定IDは0とする
			int scdsub = 0;

			// 該当する位置情報を検索
			for (int i = 0; i < item.Count; i++)
			{
				// ヘルパー数までループ
				if (item[i].rct.Contains(e.Location))
				{
					// 予定数までループ
					for (int j = 0; j < item[i].num; j++)
					{
						// 該当するスケジュールを検索
						if (item[i].cel[j].rct.Contains(e.Location))
						{
							// 選択矩形を保存
							selected_rct = item[i].cel[j].rct;
							// 予定idを取得
							scdsub = item[i].cel[j].scdsub;

							// 該当しているならループを抜ける
							break;
						}
					}

					// 該当しているならループを抜ける
					if (scdsub != 0)
					{
						// scdsub 0 marks both no hit and the end of the search, so a cell stored
						// with scdsub 0 can never be selected.
						break;
					}
				}
			}

			// 該当スケジュールが無い場合は、
			// 選択矩形を消去する
			if (scdsub == 0)
			{
				// A click outside every filled cell clears the highlight.
				selected_rct = Rectangle.Empty;
			}

			// 背景表示をリフレッシュする
			Refresh();

			// 予定idを返す
			return scdsub;
		}

		/// <summary>
		/// 画像を作画
		/// </summary>
		private void PeldevexHlpDaySc_Paint(object sender, PaintEventArgs e)
		{
			// グラフィック設定
			Graphics g = e.Graphics;

			// ヘルパー情報を表示
			for (int i = 0; i < item.Count; i++)
			{
				// ヘルパー名表示
				Rectangle rct = new Rectangle(0, i * CEL_HEIGHT * 2, HELPER_WIDTH, CEL_HEIGHT * 2);
				StringFormat format = new StringFormat();
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString(item[i].hlp, DefaultFont, Brushes.Black, rct, format);

				// スケジュール情報表示
				for (int j = 0; j < item[i].num; j++)
				{
					// Only the first num cells are drawn; unfilled cells stay blank and cannot be
					// clicked.
					g.FillRectangle(new SolidBrush(item[i].cel[j].rgb), item[i].cel[j].rct);
					format.Alignment = StringAlignment.Near;
					// Entry text is cut at the cell edge instead of wrapping into the row below.
					format.FormatFlags |= StringFormatFlags.NoWrap;
					g.DrawString(item[i].cel[j].txt, DefaultFont, Brushes.Black, item[i].cel[j].rct, format);
				}

				// 枠線を表示
				if (i > 0)
				{
					// The first band gets no line above it because the control edge already bounds
					// it.
					g.DrawLine(Pens.Black, 0, i * CEL_HEIGHT * 2, HELPER_WIDTH + CEL_WIDTH * 5, i * CEL_HEIGHT * 2);
				}
			}

			// ヘルパー名列の右位置を区画表示
			g.DrawLine(Pens.Black, HELPER_WIDTH, 0, HELPER_WIDTH, item.Count * CEL_HEIGHT * 2);

			// 選択矩形を作画
			if (selected_rct != Rectangle.Empty)
			{
				// The highlight is redrawn on every paint until another click moves or clears it.
				g.DrawRectangle(Pens.Black, selected_rct);
			}
		}

		/// <summary>
		/// 使用中のリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region コンポーネント デザイナで生成されたコード

		/// <summary>
		///  Designer サポートに必要なメソッドです。このメソッドの内容を変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // PeldevexHlpDaySc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "PeldevexHlpDaySc";
            this.Load += new System.EventHandler(this.PeldevexHlpDaySc_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PeldevexHlpDaySc_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PeldevexHlpDaySc_MouseDown);
            this.ResumeLayout(false);
		}

		#endregion
	}

	/// <summary>
	/// 前日予定表アイテム
	/// </summary>
	public class DayScItem
	{
		/// <summary>
		/// 以下、アイテム別情報
		/// </summary>
		public int id;
		public string hlp;
		public Rectangle rct;
		public int num;
		public DayScItemCel[] cel;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public DayScItem()
		{
			// 予定枠別情報
			this.cel = new DayScItemCel[10];    // 5件 * ２行
		}
	}

	/// <summary>
	/// 前日予定表項目
	/// </summary>
	public class DayScItemCel
	{
		/// <summary>
		/// 以下は、予定項目別
		/// </summary>
		public int scdsub;
		public string txt;
		public Color rgb;
		public Rectangle rct;
	}

	//parasoft-end-suppress METRICS-72
	//parasoft-end-suppress METRICS-74
}
