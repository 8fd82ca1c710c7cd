/*
 * Lays out and paints a one-day schedule: timed items are grouped by a uid, each uid gets one row,
 * and the items sit along a 24-hour axis. After every add, update or removal, CalculateLayerMap
 * first packs each uid's items into lanes that do not overlap. CalculateHitBox then reads those
 * lanes and the cell size to give every item its rectangle, so the two must run in that order. The
 * abstract base holds the data, hit-testing, hover and selection, while the vertical subclass
 * sizes cells, places rectangles and paints. Mouse movement sets the hovered item, a press turns
 * it into the selection and raises an event, and a timer follows the parent's scroll position to
 * float the name column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;

namespace SynoTec
{
	/// <summary>
	/// Kept out of the designer toolbox; the concrete vertical view below is marked to appear there
	/// instead.
	/// </summary>
	[ToolboxItem(false)]
	public abstract class PeldevexScListView : UserControl
	{
		/// <summary>
		/// Number of hour cells across the day; sizing, hit-testing and painting split the time
		/// axis into this many columns.
		/// </summary>
		protected const int TIME_HOUR = 24;
		/// <summary>
		/// Each uid's list is re-sorted on every add, so lane packing and row indexes follow the
		/// items' own ordering; dictionary enumeration order decides which display row each uid
		/// gets.
		/// </summary>
		protected Dictionary<int, List<PeldevexScListViewItem>> allItems;
		/// <summary>
		/// Rebuilt from scratch by CalculateLayerMap; each inner list is one lane whose intervals
		/// never intersect, and the number of lanes an item meets decides how thin its bar is.
		/// </summary>
		protected Dictionary<int, List<List<Tuple<int, int>>>> allLayers;
		protected Timer viewTimer;
		/// <summary>
		/// Parent's DisplayRectangle as captured on the last timer tick; isShown says whether the
		/// floating name column is drawn.
		/// </summary>
		protected Rectangle dispRect;
		protected bool isShown;
		
		/// <summary>
		/// Hovered hour column and uid row, empty when the cursor is over neither; only the
		/// vertical subclass sets them.
		/// </summary>
		protected RectangleF hoverTimeLine;
		protected RectangleF hoverUserLine;
		/// <summary>
		/// Item under the cursor after the last mouse move; a mouse press promotes it to
		/// SelectedItem.
		/// </summary>
		protected PeldevexScListViewItem hoverItem;
		
		public PeldevexScListViewItem SelectedItem;
		public Font DrawFont;
		
		/// <summary>
		/// A zero maximum dimension means no upper limit when GetCellSize clamps.
		/// </summary>
		public Size MinimumCellSize;
		public Size MaximumCellSize;

		private IContainer components;

		protected abstract SizeF GetCellSize();
		/// <summary>
		/// column is the uid's index, row the item's index in its list, length the lane count the
		/// item shares, and current its lane among those.
		/// </summary>
		protected abstract void SetItemRect(PeldevexScListViewItem item, SizeF cellSizeF, int column, int row, int length, int current);

		public PeldevexScListView()
		{
			InitializeComponent();

			DrawFont = Control.DefaultFont;
			
			allItems = new Dictionary<int, List<PeldevexScListViewItem>> ();
			//一次元目uid、二次元目列番号、三次元目行番号
			allLayers = new Dictionary<int, List<List<Tuple<int, int>>>> ();
			
			// Created inside components so that disposing the control also disposes the timer; it
			// is not started here.
			viewTimer = new Timer(components);
			viewTimer.Tick += ViewTimerTick;
			viewTimer.Interval = 3 * 1000;

		}
		/// <summary>
		/// Greedy first-fit: each item goes into the first lane with no intersecting interval, else
		/// into a new lane. Example: 900–1100, 1000–1200, 1100–1300 give lanes [900–1100,
		/// 1100–1300] and [1000–1200]; the strict comparisons let intervals that merely touch share
		/// a lane.
		/// </summary>
		protected virtual void CalculateLayerMap()
		{
			allLayers.Clear();
			//生きたUIDごとに計算
			foreach (var user in allItems) {
				//予約済みの項目ごとに計算
				foreach (var item in user.Value) {
					// Ends true only when the item was placed in an existing lane.
					bool isNewCol = false;
					if (allLayers.ContainsKey(user.Key)) {
						//既存の列ごとに計算
						foreach (var column in allLayers[user.Key]) {
							// Assume this lane fits until an intersecting interval turns up.
							isNewCol = true;
							foreach (var unit in column) {
								//範囲が重複する場合は実施しない
								if (item.StHm < unit.Item2 && item.EdHm > unit.Item1) {
									isNewCol = false;
									break;
								}
							}
							//重複が見つからない場合
							if (isNewCol) {
								column.Add(Tuple.Create(item.StHm, item.EdHm));
								break;
							}
						}
					}
					else {
						// First item of this uid: no lanes yet, so it falls through to create one.
						allLayers[user.Key] = new List<List<Tuple<int, int>>> ();
					}
					// Reached when no existing lane could take the item.
					if (!isNewCol) {
						var current = new List<Tuple<int, int>> ();
						current.Add(Tuple.Create(item.StHm, item.EdHm));
						allLayers[user.Key].Add(current);
					}
				}
			}
		}
		/// <summary>
		/// For each item, counts the lanes holding an interval that intersects it (its own lane
		/// included); that count is the item's share of the row height. The position of its own
		/// lane among those lanes picks which slice it occupies.
		/// </summary>
		protected virtual void CalculateHitBox()
		{
			var cellSizeF = GetCellSize();
			var col = -1;
			foreach (var user in allItems) { // Dictionary<int, List<PeldevexScListViewItem>>
				col++;

				// Lane slots already claimed by an identical (start, end) pair, so two items with
				// equal times take different lanes rather than the same slice.
				var regExst = new Dictionary<Tuple<int,int, int>, int>();
				var row = -1;
				foreach (var item in user.Value) {
					row++;
					var exist = -1;
					var colOnLayer = 0;
					foreach (var onLayer in allLayers[user.Key]) {
						bool find = false;
						// Despite its name, overlap turns false when this lane holds an interval
						// intersecting the item; only such lanes are counted.
						bool overlap = true;
						var currTuple = Tuple.Create(item.StHm, item.EdHm);
						foreach (var port in onLayer) {
							if (currTuple.Item1 < port.Item2 && currTuple.Item2 > port.Item1) {
								overlap = false;
							}

							// The lane holds this item's interval or an identical one.
							if (currTuple.Equals(port)) {
								find = true;
							}

							if (!overlap && find)
								break;
						}
						
						if (find) {
							// Keyed by position among the intersecting lanes, matching the slice
							// index passed on as current.
							Tuple<int, int, int> regTime2 = Tuple.Create(colOnLayer, currTuple.Item1, currTuple.Item2);
							if (exist == -1 && ! regExst.ContainsKey(regTime2)) {
								regExst[regTime2] = 0;
								exist = colOnLayer;
							}
						}
						
						//重複が見つからなかった場合、次の列へ
						if (!overlap) {
							colOnLayer++;
						}
					}
					// Example: an item meeting one other lane gets length 2 and current 0 or 1, so
					// it fills half the row height.
					SetItemRect(item, cellSizeF, col, row, colOnLayer, exist);
				}
			}
			Invalidate();
		}

		protected PeldevexScListViewItem GetTargetItem(Point loc)
		{
			// First hit in uid order, then list order, when rectangles share a point.
			return allItems.SelectMany(a => a.Value.Where(b => b.cellRect.Contains (loc))).FirstOrDefault ();
		}

		protected virtual void ViewTimerTick(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Recalculates lanes and rectangles after each single add; AddRange below does this once
		/// for the whole batch.
		/// </summary>
		public void Add(PeldevexScListViewItem item)
		{
			if (! allItems.ContainsKey(item.uid)) {
				allItems[item.uid] = new List<PeldevexScListViewItem> ();
			}
			allItems[item.uid].Add(item);
			allItems[item.uid].Sort();
			
			CalculateLayerMap();
			CalculateHitBox();
		}
		public void AddRange(IEnumerable<PeldevexScListViewItem> items)
		{
			foreach (var item in items) {
				if (! allItems.ContainsKey(item.uid)) {
					allItems[item.uid] = new List<PeldevexScListViewItem> ();
				}
				allItems[item.uid].Add(item);
				allItems[item.uid].Sort();
			}
			CalculateLayerMap();
			CalculateHitBox();
		}
		/// <summary>
		/// Call after changing an item's times so its list order and lanes follow; the dictionary
		/// indexer throws if the uid was never added.
		/// </summary>
		public void UpdateData(PeldevexScListViewItem item)
		{
			allItems[item.uid].Sort();
			CalculateLayerMap();
			CalculateHitBox();
		}
		/// <summary>
		/// The uid's list stays in allItems even when emptied, so its row still counts in sizing
		/// and painting.
		/// </summary>
		public void RemoveData(PeldevexScListViewItem item)
		{
			allItems[item.uid].Remove(item);
			if (SelectedItem == item) {
				SelectedItem = null;
			}
			CalculateLayerMap();
			CalculateHitBox();
		}
		public void RemoveAllData()
		{
			hoverItem = null;
			SelectedItem = null;
			allItems.Clear();
			allLayers.Clear();
			CalculateLayerMap();
			CalculateHitBox();
		}
		public IEnumerable<PeldevexScListViewItem> GetAllData()
		{
			return allItems.SelectMany(n => n.Value);
		}

		/// <summary>
		/// Cell size comes from Width and Height, so every rectangle must be recomputed.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			CalculateHitBox();
		}
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			// A press over empty space clears the selection, because hoverItem is then null.
			if (SelectedItem != hoverItem) {
				SelectedItem = hoverItem;
				Invalidate();
			}
			if (SelectedItem != null) {
				OnPeldevexScListViewItemMouseDown(new PeldevexScListViewItemMouseDownEventArgs(SelectedItem));
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Repaints only when the hovered item actually changes.
			var newItem = GetTargetItem(e.Location);
			if (hoverItem != newItem) {
				hoverItem = newItem;
				Invalidate();
			}
		}
		/// <summary>
		/// Builds the shadow in a bitmap by filling rounded rectangles that grow one pixel per side
		/// per pass, each paler than the last, until the next one would leave the shadow bounds.
		/// </summary>
		protected void DrawOutsetShadow(Graphics g, Rectangle rect)
		{
			var boxShadow = new { H = 2, V = 2, Blur = 5, Spread = 5, Color = Color.DimGray };
			var boundOfTarget = rect; //巨大な影ブロックの範囲
			var boundOfShadow = rect; //影部分の範囲
			boundOfTarget.Offset(boxShadow.H, boxShadow.V);
			boundOfTarget.Inflate(-boxShadow.Blur, -boxShadow.Blur);
			boundOfShadow.Inflate(boxShadow.Spread, boxShadow.Spread);
			boundOfShadow.Offset(boxShadow.H, boxShadow.V);
			using (var bmp = new Bitmap(boundOfShadow.Width, boundOfShadow.Height, g)) {
				using (var bmpGs = Graphics.FromImage(bmp)) {
					var i = 0;
					do {
						// Starts at 20/20 = 1 (alpha 255) for the fixed blur and spread; each pass
						// the gap shrinks by 2, giving 0.9 (alpha 206), 0.8 (alpha 163), and so
						// on.
						var offset = (boundOfShadow.Height - boundOfTarget.Height) / (double)(boxShadow.Blur * 2 + boxShadow.Spread * 2);
						var color = Color.FromArgb((int)(255 * (offset * offset)), boxShadow.Color);
						var bound2 = boundOfTarget;
						bound2.Offset(-boundOfShadow.Left, -boundOfShadow.Top);
						DrawRoundedRectangle(bmpGs, bound2, i, Pens.Transparent, color);
						boundOfTarget.Inflate(1, 1);
						// Corner size for the next pass grows as the layers pale.
						i = (int)(boxShadow.Blur * (1 - offset * offset));
					} while (boundOfShadow.Contains(boundOfTarget));
					bmpGs.Flush();
					g.DrawImage(bmp, boundOfShadow);
				}
			}
		}
		/// <summary>
		/// cornerRadius is used as each arc's bounding width and height, so the curve's real radius
		/// is half of it; zero or less gives a plain rectangle.
		/// </summary>
		private void DrawRoundedRectangle(Graphics gfx, Rectangle bounds, int cornerRadius, Pen drawPen, Color fillColor)
		{
			// ペンの太さを考慮(はみ出した部分を切り取る)
			int strokeOffset = Convert.ToInt32(Math.Ceiling(drawPen.Width));
			// Shrinks the shape by the pen width so the outline stays inside bounds.
			bounds = Rectangle.Inflate(bounds, -strokeOffset, -strokeOffset);

			// 角を丸くした長方形を生成
			var gfxPath = new GraphicsPath();
			if (cornerRadius > 0) {
				gfxPath.AddArc(bounds.X, bounds.Y, cornerRadius, cornerRadius, 180, 90);
				gfxPath.AddArc(bounds.X + bounds.Width - cornerRadius, bounds.Y, cornerRadius, cornerRadius, 270, 90);
				gfxPath.AddArc(bounds.X + bounds.Width - cornerRadius, bounds.Y + bounds.Height - cornerRadius, cornerRadius, cornerRadius, 0, 90);
				gfxPath.AddArc(bounds.X, bounds.Y + bounds.Height - cornerRadius, cornerRadius, cornerRadius, 90, 90);
			}
			else {
				gfxPath.AddRectangle(bounds);
			}
			gfxPath.CloseAllFigures();

			// 領域を長方形で塗りつぶす
			using (var fillBrush = new SolidBrush(fillColor)) {
				gfx.FillPath(fillBrush, gfxPath);
			}

			// 外枠線を描く
			if (drawPen != Pens.Transparent) {
				using (var framePen = new Pen(drawPen.Color)) {
					framePen.StartCap = framePen.EndCap = LineCap.Round;
					gfx.DrawPath(framePen, gfxPath);
				}
			}

			gfxPath.Dispose();
		}
		/// <summary>
		/// Fills rect with a faint gray that fades to transparent toward its edges.
		/// </summary>
		protected void DrawDropShadow(Graphics g, RectangleF rect)
		{
			using (var gp = new GraphicsPath()) {
				//ブラシで描画する四角
				gp.AddRectangle(rect);
				using (PathGradientBrush gpgb = new PathGradientBrush(gp)) {
					//PathGradientBrushで使用する色
					ColorBlend cblend = new ColorBlend(3);
					cblend.Colors = new Color[] { Color.Transparent, Color.FromArgb(22, Color.DimGray), Color.FromArgb(22, Color.DimGray) };
					// Position 0 is the path boundary and 1 its center, so only the outer tenth
					// fades.
					cblend.Positions = new float[] { 0, 0.1F, 1 };
					gpgb.WrapMode = WrapMode.Clamp;
					gpgb.InterpolationColors = cblend;
					g.FillPath(gpgb, gp);
				}
			}
		}

		#region イベント関連
		/// <summary>
		/// リスト アイテム上でマウスボタンが押されたときに発生します。
		/// </summary>
		[Category("アイテム")]
		[Description("アイテム上でマウスボタンが押されたときに発生します。")]
		public event EventHandler<PeldevexScListViewItemMouseDownEventArgs> PeldevexScListViewItemMouseDown;

		protected virtual void OnPeldevexScListViewItemMouseDown(PeldevexScListViewItemMouseDownEventArgs e)
		{
			if (PeldevexScListViewItemMouseDown != null) {
				PeldevexScListViewItemMouseDown(this, e);
			}
		}
		#endregion
		protected override void Dispose(bool disposing)
		{
			// components holds viewTimer, so the timer is disposed here.
			if (disposing && (components != null))
				components.Dispose();
			
			base.Dispose(disposing);
		}
		/// <summary>
		/// DoubleBuffered makes painting go through an off-screen buffer.
		/// </summary>
		void InitializeComponent()
		{
			components = new Container();
			AutoScaleMode = AutoScaleMode.Font;
			DoubleBuffered = true;
		}
	}

	[ToolboxItem(true)]
	public class PeldevexScListViewVert : PeldevexScListView
	{
		/// <summary>
		/// TimeHeight is the hour header's height at the top; NameWidth is the name column's width
		/// at the left.
		/// </summary>
		public int TimeHeight;
		public int NameWidth;
		
		public PeldevexScListViewVert()
		{
			TimeHeight = 20;
			NameWidth = 42;
			// Cell height follows the font so one text line fits; a zero maximum width leaves hour
			// cells uncapped, heights stop at 180.
			MinimumCellSize = new Size(14, DrawFont.Height+2);
			MaximumCellSize = new Size(0, 180);
			viewTimer.Interval = 5000;
		}
		
		/// <summary>
		/// Example: Width 762, NameWidth 42 gives 720/24 = 30 per hour, above the 14 minimum;
		/// Height 420, TimeHeight 20, four uids gives 100 per row.
		/// </summary>
		protected override SizeF GetCellSize()
		{
			var calc = Width;
			var width = (float)(calc - NameWidth);
			var w = (float)Width;
			if (width > MinimumCellSize.Width * TIME_HOUR) {
				w = (float)width / TIME_HOUR;
				if (MaximumCellSize.Width > 0 && w > MaximumCellSize.Width) {
					w = MaximumCellSize.Width;
				}
			}
			else {
				w = MinimumCellSize.Width;
			}
			
			calc = Height;
			var height = (float)(calc - TimeHeight);
			var h = (float)Height;
			// With no uids this takes the minimum branch, so there is no division by zero.
			if (allItems.Count != 0 && height > MinimumCellSize.Height * allItems.Count) { //ユーザが最低サイズ*ユーザ数表示できるだけ大きい時	
				h = (float)height / allItems.Count;
				if (MaximumCellSize.Height > 0 && h > MaximumCellSize.Height) {
					h = MaximumCellSize.Height;
				}					
			}
			else {
				h = MinimumCellSize.Height;
			}
			return new SizeF(w, h);
		}
		protected override void CalculateLayerMap()
		{
			base.CalculateLayerMap();
			// Example: 42 + 14 × 24 = 378 wide, and 20 plus one minimum row height per uid tall.
			MinimumSize = new Size(NameWidth + MinimumCellSize.Width * TIME_HOUR, TimeHeight + MinimumCellSize.Height * allItems.Count);
		}
		protected override void SetItemRect(PeldevexScListViewItem item, SizeF cellSizeF, int column, int row, int length, int current)
		{
			// Times are encoded as HHMM; 930 becomes 9 × 60 + 30 = 570 minutes.
			int StHm = item.StHm / 100 * 60 + item.StHm % 100;
			int EdHm = item.EdHm / 100 * 60 + item.EdHm % 100;
			float x = NameWidth + StHm * cellSizeF.Width / 60;
			// Example: with 30-wide, 100-tall cells, 930–1100 gives x 327 and width 45; in uid row
			// 1 with length 2 and current 1, y = 20 + 100 + 50.
			float y = TimeHeight + cellSizeF.Height * column + cellSizeF.Height / length * current;
			float w = (EdHm * cellSizeF.Width / 60) - (StHm * cellSizeF.Width / 60);
			float h = cellSizeF.Height / (float)length;
			//列番号、行番号、サイズ
			item.colNum = row;
			item.rowNum = column;
			item.cellRect = new RectangleF(x, y, w, h);
		}
		
		protected override void ViewTimerTick(object sender, EventArgs e)
		{
			if (Parent == null) {
				return;
			}
			//変更前：画面の位置取得
			dispRect = Parent.DisplayRectangle;
			//スクロールされた時の処理
			var isScroll = (- dispRect.X > NameWidth);
			if (isShown != isScroll) {
				isShown = isScroll;
				Invalidate();
			}
		}
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			RectangleF rect;
			
			var cellSize = GetCellSize();
			var tlWidth = NameWidth + cellSize.Width * 24;
			var height = (float)Height;
			
			// Uses the current cursor position rather than e.Location.
			Point p = PointToClient(Cursor.Position);
			RectangleF targetTime = System.Drawing.RectangleF.Empty;
			rect = new RectangleF(0, 0, cellSize.Width, height);
			for (var i = 0; i < 24; i++) {
				rect.X = NameWidth + cellSize.Width * i;
				if (rect.Contains(p)) {
					targetTime = rect;
					break;
				}
			}

			RectangleF targetUser = System.Drawing.RectangleF.Empty;
			rect = new RectangleF(0, 0, tlWidth, cellSize.Height);
			for (var i = 0; i < allItems.Count; i++) {
				rect.Y = TimeHeight + cellSize.Height * i;
				if (rect.Contains(p)) {
					targetUser = rect;
					break;
				}
			}
			
			//更新入口
			bool hasChange = false;
			if (hoverTimeLine != targetTime) {
				hasChange = true;
				hoverTimeLine = targetTime;
			}
			if (hoverUserLine != targetUser) {
				hasChange = true;
				hoverUserLine = targetUser;
			}
			
			// On a change, switching the timer off then on restarts its countdown; otherwise it
			// stays running. Within this file, this is where the timer is first enabled.
			viewTimer.Enabled = ! hasChange;
			if (! viewTimer.Enabled) {
				viewTimer.Enabled = true;
			}
			if (hasChange) {
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.Clear(Color.White);
			
			float y, x;
			
			Font font = DrawFont;
			Color fontColor = Color.FromArgb(0x33, 0x33, 0x33);
			SizeF cellSizeF = GetCellSize();
			Size cellSize = Size.Round(cellSizeF);
			// Right edge of the time axis, used as the end of the row lines.
			int timeY = NameWidth + (int)(cellSizeF.Width * 24 + 0.5f);
			int totalHeight = Height;
			
			using (var timePen = new Pen(Color.Gainsboro)) {
               timePen.DashStyle = DashStyle.Dot;
				using (var timeFont = new Font(font.FontFamily, font.Size - 1.4f)) {
					Rectangle rect = new Rectangle(0, 0, cellSize.Width, TimeHeight);
					var flag = TextFormatFlags.VerticalCenter;
					for (int i = 0; i < TIME_HOUR; i++) {
						x = NameWidth + cellSizeF.Width * i;
						rect.X = (int)(x + 0.5f);
						
						// Each hour label is "HH:" in the normal font followed by a smaller "00"
						// set three pixels lower.
						var hour = string.Format("{0:00}:", i);
						TextRenderer.DrawText(g, hour, font, rect, fontColor, flag);
						var am = TextRenderer.MeasureText(g, hour, font, Size.Empty, TextFormatFlags.NoPadding);
						TextRenderer.DrawText(g, "00", timeFont, new Rectangle(rect.X + am.Width, rect.Y + 3, rect.Width - am.Width, rect.Height - 3), fontColor, flag);
						
						// Solid line at each hour across the header; the dotted half-hour line
						// starts below it.
						g.DrawLine(Pens.Gainsboro, x, 0, x, totalHeight); //:00の線
						x += cellSizeF.Width / 2;
						g.DrawLine(timePen, x, TimeHeight, x, totalHeight);
					} //:30の線
					
					x = NameWidth + cellSizeF.Width * TIME_HOUR;
					g.DrawLine(Pens.Gainsboro, x, 0, x, totalHeight);
				}
			}
			
			if (! hoverTimeLine.IsEmpty || ! hoverUserLine.IsEmpty) {
				// Alpha 4 keeps the hover band barely visible.
				using (var b = new SolidBrush(Color.FromArgb(4, Color.Blue))) {
					if (! hoverTimeLine.IsEmpty) {
						g.FillRectangle(b, hoverTimeLine);
					}
					if (! hoverUserLine.IsEmpty) {
						g.FillRectangle(b, hoverUserLine);
					}
				}
			}
			
			
			TextFormatFlags textFlag = TextFormatFlags.WordBreak;
			var selectRect = RectangleF.Empty;
			//描画データのUIDループ
			foreach (var user in allItems) {
				//区域予約データループ
				bool isShowName = true;
				foreach (var item in user.Value) {
					Color bgColor = item.BgColor;
					if (hoverItem == item) {
						bgColor = ControlPaint.Light(bgColor, 1f);
					}
					//カレンダー画面の描画処理
					using (var bgBrush = new SolidBrush(bgColor)) {
						var rect = item.cellRect;
						// Shrinks and shifts the bar up-left so neighbours and grid lines stay
						// apart, never below 1×1.
						rect.Inflate(-1, -1);
						rect.Offset(-1, -1);
						if (rect.Width < 1)
							rect.Width = 1;
						if (rect.Height < 1)
							rect.Height = 1;
						
						var shadowRect = rect;
						shadowRect.Offset(2, 4);
						// Shadow goes first so the fill covers its inner part.
						DrawDropShadow(g, shadowRect);
						g.FillRectangle(bgBrush, rect);
					}
					// A uid's name is drawn once, with its first item; a uid with no items shows
					// no name.
					if (isShowName) {
						isShowName = false;
						// Top padding only when rows are at least 20 tall.
						int preview = (cellSizeF.Height < 20 ? 0 : 5);
						TextRenderer.DrawText(g, item.Name, font,
							new Rectangle(0, TimeHeight + cellSize.Height * item.rowNum + preview, NameWidth, cellSize.Height - preview),
						              fontColor, textFlag);
					}
					
					// Example: 930–1100 prints "09:30～11:00", then the item's text on the next
					// line.
					var text = string.Format("{0:00}:{1:00}～{2:00}:{3:00}\r\n{4}", item.StHm / 100, item.StHm % 100, item.EdHm / 100, item.EdHm % 100, item.Text);
					TextRenderer.DrawText(g, text, font, Rectangle.Round(item.cellRect), Color.Black, textFlag);

					if (SelectedItem == item) {
						// The selection outline is drawn last so no bar covers it.
						selectRect = item.cellRect;
					}
				}
			}
			
			if (Parent != null) {
				// Drops the overlay if the parent has scrolled since the last tick, until the next
				// tick captures the new position.
				isShown = isShown && dispRect == Parent.DisplayRectangle;
			}
			if (isShown && allItems.Count > 0) {
				// -dispRect.X is the visible left edge, so a white strip over the grid carries the
				// names there.
				Rectangle rect = new Rectangle(-dispRect.X, TimeHeight+1, NameWidth, totalHeight);
				g.FillRectangle(Brushes.White, rect);
				rect.Height = cellSize.Height;
				foreach (var w in allItems) {
					PeldevexScListViewItem item = w.Value.FirstOrDefault();
					if (item == null)
						continue;
					rect.Y = TimeHeight + cellSize.Height * item.rowNum;
					TextRenderer.DrawText(g, item.Name, font, rect, fontColor, textFlag);
				}
			}
			
			// One line per uid boundary, uid count plus one.
			for (var i = 0; i <= allItems.Count; i++) {
				y = TimeHeight + cellSizeF.Height * i;
				g.DrawLine(Pens.Gainsboro, 0, y, timeY, y);
			}
			if (! selectRect.IsEmpty) {
				g.DrawRectangle(Pens.Black, selectRect.X, selectRect.Y, selectRect.Width, selectRect.Height);
			}
		}
	}
}
