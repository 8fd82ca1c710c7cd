/*
 * Draws a 5-row by 7-column grid of 35 numbered cells under a one-line title, and each cell holds
 * a sorted list of CalendarTemplateItem entries. Every change to the item lists, and every size
 * change, ends in CalculateHitBox, which stores a rectangle for each cell and each item. OnPaint,
 * GetHitIndex and the mouse handlers all read those rectangles. Mouse down sets the selected cell
 * and item and raises the item or the cell event, and mouse move tracks the hovered item for
 * highlighting. Each index is -1 when nothing is chosen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SynoTec
{
	/// <summary>
	/// カレンダーテンプレコントロール
	/// </summary>
	public class PeldevexCalendarTemplate : UserControl
	{
		/// <summary>
		/// 列数
		/// </summary>
		private const int MAX_COLUMNS = 7;
		/// <summary>
		/// 行数
		/// </summary>
		private const int MAX_ROWS = 5;
		/// <summary>
		/// 配列の要素数
		/// </summary>
		private const int MAX_LENGTH = MAX_ROWS * MAX_COLUMNS;

		/// <summary>
		/// マウスホバーインデックス1
		/// </summary>
		private int hoverCellIdx = -1;
		/// <summary>
		/// マウスホバーインデックス2
		/// </summary>
		private int hoverItemIdx = -1;

		/// <summary>
		/// セルごとの描画サイズ
		/// </summary>
		private RectangleF[] cells;

		/// <summary>
		/// セル内描画アイテム
		/// </summary>
		private List<CalendarTemplateItem>[] cellItems;

		/// <summary>
		/// 行の高さ
		/// </summary>
		private int lineHeight;

		/// <summary>
		/// 描画に使用するフォントを取得、設定します
		/// </summary>
		public Font DrawFont;

		/// <summary>
		/// タイトルを取得、設定します
		/// </summary>
		public string Title;

		/// <summary>
		/// 選択しているセルのインデックスを取得、設定します
		/// </summary>
		public int SelectedCellIndex;

		/// <summary>
		/// 選択しているセル内アイテムのインデックスを取得、設定します
		/// </summary>
		public int SelectedItemIndex;

		/// <summary>
		/// コンポーネント
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// アイテム上でマウスボタンが押されたときに発生します。
		/// </summary>
		[System.ComponentModel.Category("カレンダー"), System.ComponentModel.Description("アイテム上でマウスボタンが押されたときに発生します。")]
		public event EventHandler<CalendarTemplateItemMouseDownEventArgs> CalendarTemplateItemMouseDown;

		/// <summary>
		/// セル上でマウスボタンが押されたときに発生します。
		/// </summary>
		[System.ComponentModel.Category("カレンダー"), System.ComponentModel.Description("セル上でマウスボタンが押されたときに発生します。")]
		public event EventHandler CalendarTemplateCellMouseDown;

		/// <summary>
		/// 場所指定アイテムのマウスダウンイベントを発生させる
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected virtual void OnCalendarTemplateItemMouseDown(CalendarTemplateItemMouseDownEventArgs e)
		{
			if (CalendarTemplateItemMouseDown != null)
			{
				CalendarTemplateItemMouseDown(this, e);
			}
		}

		/// <summary>
		/// セル上でマウスボタンが押されたときに発生するイベント
		/// </summary>
		/// <param name="e">イベント状態を含む EventArgs</param>
		protected virtual void OnCalendarTemplateCellMouseDown(EventArgs e)
		{
			if (CalendarTemplateCellMouseDown != null)
			{
				CalendarTemplateCellMouseDown(this, e);
			}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PeldevexCalendarTemplate()
		{
			InitializeComponent();

			// マウスホバーインデックス
			hoverCellIdx = -1;
			hoverItemIdx = -1;

			// 枠線を表示する
			BorderStyle = BorderStyle.FixedSingle;

			// フォント、タイトル初期化
			DrawFont = this.Font;
			// DrawFont is set before InitializeMonthData runs because that method derives
			// lineHeight from it; lineHeight is computed nowhere else, so assigning a new DrawFont
			// later does not change row heights.
			Title = "カレンダーテンプレート";

			// 選択しているセル関係
			SelectedCellIndex = -1;
			SelectedItemIndex = -1;

			// データ領域を初期化
			InitializeMonthData();
		}

		/// <summary>
		/// カレンダー用のデータ領域を初期化します
		/// </summary>
		private void InitializeMonthData()
		{
			// セルの配列初期化
			this.cells = new RectangleF[MAX_LENGTH];

			// セル内アイテムの配列初期化
			this.cellItems = new List<CalendarTemplateItem>[MAX_LENGTH];
			// One list is created per cell, so indices 0 to 34 are valid for both cellItems and
			// cells; the client size is assigned last because that can raise OnSizeChanged, whose
			// CalculateHitBox needs these lists and lineHeight to exist.
			for (int i = 0; i < MAX_LENGTH; i++)
			{
				this.cellItems[i] = new List<CalendarTemplateItem>();
			}

			// 行の高さ
			this.lineHeight = this.DrawFont.Height + 4;

			// コントロールサイズ
			this.ClientSize = new Size(200 - 2, 200 - 2);
		}

		/// <summary>
		/// 当たり判定の矩形領域を計算します。
		/// </summary>
		private void CalculateHitBox()
		{
			// 幅
			int width = this.Size.Width;
			// 高さ
			int height = this.Size.Height;

			// フォントオブジェクト
			var font = this.DrawFont;
			// 矩形の一辺のサイズ
			float rectWidth = width / 7.0f;
			// The title band of lineHeight is taken off before the height is split into five rows;
			// with Size 200 by 200 and lineHeight 16, each cell is about 28.57 wide and 36.8 high.
			float rectHeight = (height - lineHeight) / 5.0f;

			// 幅計測のためGraphicsオブジェクト
			var g = CreateGraphics();

			// 矩形の計算
			for (int row = 0; row < 5; row++)
			{
				for (int col = 0; col < 7; col++)
				{
					// インデックス
					int idx = row * 7 + col;

					// 矩形
					float top = this.lineHeight + rectHeight * row;
					cells[idx] = new RectangleF(rectWidth * col, top, rectWidth, rectHeight);
					// The last row and column take whatever remains after the others, so float
					// rounding leaves no gap at the bottom or right edge.
					if (row == 4)
					{
						cells[idx].Height = height - lineHeight - 4 * rectHeight;
					}
					if (col == 6)
					{
						cells[idx].Width = width - 6 * rectWidth;
					}
					// Items start one lineHeight below the cell top, leaving the band where
					// OnPaint draws the day number.
					top += lineHeight;

					// アイテム
					for (int i = 0; i < cellItems[idx].Count; i++)
					{
						cellItems[idx][i].cellRect = cells[idx];
						// Each item is stacked directly under the previous one, and items may run
						// past the cell bottom, which OnPaint detects and clips.
						if (i == 0)
						{
							cellItems[idx][i].cellRect.Y = top;
						}
						else
						{
							cellItems[idx][i].cellRect.Y = cellItems[idx][i - 1].cellRect.Y + cellItems[idx][i - 1].cellRect.Height;
						}
						var size = g.MeasureString(cellItems[idx][i].Text, font);
						// An item gets a second line of height only when AutoHeight is set and its
						// measured text is wider than the cell; a font 12 high gives lineHeight
						// 16, and such an item is then 28 high.
						if (cellItems[idx][i].AutoHeight == true && size.Width > this.cells[idx].Width)
						{
							cellItems[idx][i].cellRect.Height = this.lineHeight + font.Height;
						}
						else
						{
							cellItems[idx][i].cellRect.Height = this.lineHeight;
						}
					}
				}
			}

			// Graphicsオブジェクト後始末
			g.Dispose();

			this.Invalidate();
		}

		/// <summary>
		/// インデックスを取得します。
		/// </summary>
		/// <param name="loc">X座標、Y座標</param>
		/// <returns>セルのインデックス、アイテムのインデックス</returns>
		private Tuple<int, int> GetHitIndex(Point loc)
		{
			// Both indices stay -1 in the title band or outside every cell; the item index stays
			// -1 in a cell's day band or below its last item.
			int cellIdx = -1;
			int itemIdx = -1;

			for (int row = 0; row < 5; row++)
			{
				for (int col = 0; col < 7; col++)
				{
					int tempIdx = row * 7 + col;
					// RectangleF.Contains excludes the right and bottom edges, so a point on a
					// shared border belongs to one cell only; the break ends just the column loop,
					// but later rows cannot match.
					if (cells[tempIdx].Contains(loc))
					{
						cellIdx = tempIdx;
						for (int i = 0; i < cellItems[tempIdx].Count; i++)
						{
							// The cell test comes first, so the part of an item that overflows
							// below its cell cannot be hit.
							if (cellItems[tempIdx][i].cellRect.Contains(loc))
							{
								itemIdx = i;
								break;
							}
						}
						break;
					}
				}
			}

			return new Tuple<int, int>(cellIdx, itemIdx);
		}

		/// <summary>
		/// 指定したセルにアイテムを追加します。
		/// </summary>
		/// <param name="cellIdx">セルを特定するインデックス</param>
		/// <param name="item">アイテム</param>
		public void AddCellData(int cellIdx, CalendarTemplateItem item)
		{
			// Sorting after the add can shift positions in this cell, so the selected item index
			// there is dropped rather than left pointing at a different item.
			if (SelectedCellIndex == cellIdx)
			{
				SelectedItemIndex = -1;
			}
			cellItems[cellIdx].Add(item);
			cellItems[cellIdx].Sort();
			this.CalculateHitBox();
		}

		/// <summary>
		/// 指定したセルにアイテムを範囲追加します。
		/// </summary>
		/// <param name="cellIdx">セルを特定するインデックス</param>
		/// <param name="items">アイテム</param>
		public void AddCellDataRange(int cellIdx, IList<CalendarTemplateItem> items)
		{
			if (SelectedCellIndex == cellIdx)
			{
				SelectedItemIndex = -1;
			}
			cellItems[cellIdx].AddRange(items);
			cellItems[cellIdx].Sort();
			this.CalculateHitBox();
		}

		/// <summary>
		/// 指定したセルのアイテムを更新します。
		/// </summary>
		/// <param name="cellIdx">セルを特定するインデックス</param>
		/// <param name="itemIdx">アイテムを特定するインデックス</param>
		/// <param name="item">更新するアイテム</param>
		public void UpdateCellData(int cellIdx, int itemIdx, CalendarTemplateItem item)
		{
			// Re-sorting can move the item, so when its cell is selected the selection is set to
			// wherever this item ended up, found by reference, even if another item was selected
			// before; an itemIdx outside the list throws ArgumentOutOfRangeException.
			cellItems[cellIdx][itemIdx] = item;
			cellItems[cellIdx].Sort();
			if (SelectedCellIndex == cellIdx)
			{
				SelectedItemIndex = -1;
				for (int i = 0; i < cellItems[cellIdx].Count; i++)
				{
					if (cellItems[cellIdx][i] == item)
					{
						SelectedItemIndex = i;
						break;
					}
				}
			}
			this.CalculateHitBox();
		}

		/// <summary>
		/// 指定したセルのアイテムを削除します。
		/// </summary>
		/// <param name="cellIdx">セルを特定するインデックス</param>
		/// <param name="itemIdx">アイテムを特定するインデックス</param>
		public void RemoveCellData(int cellIdx, int itemIdx)
		{
			// Only the item part of the selection is cleared here; the cell stays selected.
			cellItems[cellIdx].RemoveAt(itemIdx);
			if (SelectedCellIndex == cellIdx)
			{
				SelectedItemIndex = -1;
			}
			this.CalculateHitBox();
		}

		/// <summary>
		/// 登録されているすべてのアイテムを削除します
		/// </summary>
		public void RemoveAllCellData()
		{
			// Clearing the selection first keeps OnPaint from indexing into the emptied lists.
			SelectedCellIndex = -1;
			SelectedItemIndex = -1;
			foreach (var list in cellItems)
			{
				list.Clear();
			}
			this.CalculateHitBox();
		}

		/// <summary>
		/// すべてのアイテムを取得します
		/// </summary>
		public IEnumerable<CalendarTemplateItem> GetAllCellData()
		{
			// The sequence is lazy and reads the live lists in cell order and then sorted order,
			// so changes made before it is enumerated appear in it.
			return this.cellItems.SelectMany(n => n);
		}

		/// <summary>
		/// コントロールサイズが変更されたかどうか
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			// 計算処理
			CalculateHitBox();
		}

		/// <summary>
		/// 描画命令
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;

			// 幅
			int width = this.Size.Width;
			// 高さ
			int height = this.Size.Height;

			// フォント
			var font = this.DrawFont;

			// 文字列配置オブジェクト
			var sf = new StringFormat();
			sf.Alignment = StringAlignment.Center;
			sf.LineAlignment = StringAlignment.Center;
			// LineLimit draws only lines that fit whole, so a one-line item rectangle hides any
			// wrapped second line.
			var cellsf = new StringFormat(StringFormatFlags.LineLimit);
			cellsf.LineAlignment = StringAlignment.Center;
			cellsf.Trimming = StringTrimming.Character;

			// タイトル
			var trt = new RectangleF(0, 0, width, lineHeight);
			g.DrawString(Title, font, Brushes.Black, trt, sf);

			// セル内のアイテムを描画
			var pen = new Pen(Color.FromArgb(128, Color.White)) { DashStyle = DashStyle.Solid };

			for (int row = 0; row < 5; row++)
			{
				for (int col = 0; col < 7; col++)
				{
					int idx = row * 7 + col;

					// 日付描画
					var rd = this.cells[idx];
					// The label is drawn in the top lineHeight band only and is idx + 1, so cells
					// are numbered 1 to 35 with no month offset.
					rd.Height = this.lineHeight;
					Brush b;
					switch (col)
					{
						case 0: b = Brushes.Red; break;
						case 6: b = Brushes.Blue; break;
						default: b = Brushes.Black; break;
					}
					g.DrawString((idx + 1).ToString(), font, b, rd, sf);

					// 背景色
					for (int i = 0; i < cellItems[idx].Count; i++)
					{
						var rc = cellItems[idx][i].cellRect;
						var bgColor = cellItems[idx][i].bgColor;

						if (hoverCellIdx == idx && hoverItemIdx == i)
						{
							// Hover indices come from OnMouseMove.
							bgColor = ControlPaint.Light(bgColor, 1f);
						}

						// セル枠からあふれてるかどうか
						if (rc.Y + this.lineHeight > this.cells[idx].Y + this.cells[idx].Height)
						{
							// This branch runs when the item has no room left for one full line in
							// its cell: the remaining strip is hatched, a PowderBlue square inset
							// 3 pixels is drawn in the day band, and the loop stops, so later
							// items in this cell are not drawn.
							using (var hb = new HatchBrush(HatchStyle.SmallCheckerBoard, bgColor, Color.Transparent))
							{
								g.FillRectangle(hb, rc.X, rc.Y, rc.Width, this.cells[idx].Bottom - rc.Y);
								if (i != 0) g.DrawLine(pen, rc.X, rc.Y, rc.X + rc.Width, rc.Y);
							}
							var re = rd;
							re.Size = new SizeF(this.lineHeight - 6, this.lineHeight - 6);
							re.Offset(3, 3);
							g.FillRectangle(Brushes.PowderBlue, re);
							break;
						}
						else
						{
							using (var sb = new SolidBrush(bgColor))
							{
								// An item that fits one line but not its full height is cut at the
								// cell bottom, so a two-line item near the bottom shows only its
								// first line.
								if (rc.Y + rc.Height > this.cells[idx].Y + this.cells[idx].Height)
								{
									rc.Height = this.cells[idx].Bottom - rc.Y;
								}
								g.FillRectangle(sb, rc);
								g.DrawString(cellItems[idx][i].Text, font, Brushes.Black, rc, cellsf);
								// The half-transparent white line separates an item from the one
								// above; the first item gets none.
								if (i != 0) g.DrawLine(pen, rc.X, rc.Y, rc.X + rc.Width, rc.Y);
							}
						}
					}
				}
			}
			pen.Dispose();

			// グリッド線
			for (var row = 0; row < 5; row++)
			{
				// Grid positions use the size of cell 0 for every row and column; the horizontal
				// lines mark each row top, including the line under the title.
				float rowHeight = this.lineHeight + this.cells[0].Height * row;
				g.DrawLine(Pens.Silver, 0, rowHeight, width, rowHeight);
			}
			for (var col = 1; col < 7; col++)
			{
				float colWidth = this.cells[0].Width * col;
				g.DrawLine(Pens.Silver, colWidth, this.lineHeight, colWidth, height);
			}

			// 選択中のセル枠
			if (this.SelectedCellIndex != -1 && this.SelectedItemIndex != -1)
			{
				// The selected outline is clipped to its cell the same way as the item's fill.
				var rc = this.cellItems[this.SelectedCellIndex][this.SelectedItemIndex].cellRect;
				if (rc.Y + rc.Height > this.cells[this.SelectedCellIndex].Y + this.cells[this.SelectedCellIndex].Height)
				{
					rc.Height = this.cells[this.SelectedCellIndex].Bottom - rc.Y;
				}
				g.DrawRectangle(Pens.Black, rc.X, rc.Y, rc.Width, rc.Height);
			}
		}

		/// <summary>
		/// マウスダウン
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			// Clicks in the title band return early and leave the selection unchanged; clicks
			// outside every cell set both indices to -1 and raise no event.
			if (e.Y - this.lineHeight < 0)
			{
				return;
			}

			// ヒットインデックス取得
			var hit = GetHitIndex(e.Location);

			// 画面更新
			if (this.SelectedCellIndex != hit.Item1 || this.SelectedItemIndex != hit.Item2)
			{
				this.Invalidate();
			}
			this.SelectedCellIndex = hit.Item1;
			this.SelectedItemIndex = hit.Item2;

			if (this.SelectedCellIndex != -1 && this.SelectedItemIndex != -1)
			{
				// The indices are stored before either event is raised, so a handler of the cell
				// event, whose arguments are empty, reads the clicked cell from SelectedCellIndex.
				this.OnCalendarTemplateItemMouseDown(new CalendarTemplateItemMouseDownEventArgs(this.SelectedCellIndex, this.SelectedItemIndex, this.cellItems[this.SelectedCellIndex][this.SelectedItemIndex]));
			}
			else if (this.SelectedCellIndex != -1)
			{
				this.OnCalendarTemplateCellMouseDown(EventArgs.Empty);
			}
		}

		/// <summary>
		/// マウスオーバー
		/// </summary>
		/// <param name="e">イベントデータ</param>
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// ヒットインデックス取得
			var hit = GetHitIndex(e.Location);

			// A repaint happens when the hovered item changes, or when the cell changes while an
			// item was hovered; moving between empty parts of two cells repaints nothing, since
			// nothing was highlighted.
			if ((this.hoverCellIdx != hit.Item1 && this.hoverItemIdx != -1) || this.hoverItemIdx != hit.Item2)
			{
				this.Invalidate();
			}
			this.hoverCellIdx = hit.Item1;
			this.hoverItemIdx = hit.Item2;
		}

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		/// <param name="disposing">マネージ リソースを破棄する場合は true</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// コンポーネント初期化
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.AutoScaleMode = AutoScaleMode.Font;
			this.DoubleBuffered = true;
		}
	}
}
