/*
 * Renders a month grid with a title, day numbers, weekend and holiday colouring and per-day lists
 * of KCalendarItem entries, and reports clicks on cells and entries through two events.
 * SetYearMonth stores the day count, the weekday of the 1st and the row count in targetValue,
 * clears all entries and calls CalculateHitBox. CalculateHitBox lays out the cell rectangles and
 * stacks each entry's cellRect inside its cell. OnPaint draws from those rectangles and also
 * resizes memo entries, while OnMouseDown and OnMouseMove hit-test the same rectangles through
 * GetHitIndex to update selection and hover state. KCalendarItemMouseDownEventArgs carries the
 * cell, entry index, day and entry to handlers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace SynoTec
{
    /// <summary>
    /// カレンダーコントロール
    /// </summary>
    public class PeldevexCalendar2 : UserControl
    {
        // 列数
        private const int	MAX_COLUMNS = 7;
        // 行数
        private const int	MAX_ROWS = 6;
        // 日付最大数
        protected const  int	MAX_LENGTH = MAX_COLUMNS * MAX_ROWS;

        /// <summary>
        /// ハッチングなし
        /// </summary>
        public const int	HATCH_NONE = 100;

        /// <summary>
        /// 見出し
        /// </summary>
        public System.Windows.Forms.Label	DisplayTitle { get; set; }
        /// <summary>
        /// 総合計表示
        /// </summary>
        public System.Windows.Forms.RichTextBox	DisplayTotal { get; set; }

        /// <summary>
        /// マウス位置セルインデックス
        /// </summary>
        private int				hoverCellIdx;
        /// <summary>
        /// マウス位置カレンダー項目インデックス
        /// </summary>
        private int				hoverItemIdx;
        /// <summary>
        /// セル矩形
        /// </summary>
        private RectangleF[]	cells;
        /// <summary>
        /// カレンダー項目リスト
        /// </summary>
        protected List<KCalendarItem>[]	cellItems;
        /// <summary>
        /// 祝日リスト
        /// </summary>
        private Dictionary<int, string>		holidayDic;
        /// <summary>
        /// 現在日付
        /// </summary>
        private DateTime				target;
        /// <summary>
        /// ターゲットの日数／1日の曜日（日曜日が0）／先頭から何行目かの値
        /// </summary>
        protected Tuple< int, int, int >		targetValue;
        /// <summary>
        /// 今日の日付
        /// </summary>
        private DateTime				today;
        /// <summary>
        /// 年月日の行の縦サイズ
        /// </summary>
        private int						lineHeight;

        /// <summary>
        /// 描画に使用するフォント
        /// </summary>
        public Font			DrawFont;
        /// <summary>
        /// タイトル文字列
        /// </summary>
        public string		Title;
        /// <summary>
        /// タイトルの縦方向サイズ
        /// </summary>
        public int			TitleHeight;
        /// <summary>
        /// 土の背景色
        /// </summary>
        public Brush		SatBgColor;
        /// <summary>
        /// 日／祝日の背景色
        /// </summary>
        public Brush		SunBgColor;
        /// <summary>
        /// 背景色を表示するかどうか
        /// </summary>
        public bool			ToPaintBgColor;
        /// <summary>
        /// 選択セルインデックス
        /// </summary>
        public int			SelectedCellIndex;
        /// <summary>
        /// 選択アイテムインデックス
        /// </summary>
        public int			SelectedItemIndex;

        private System.ComponentModel.IContainer	components;

        /// <summary>
        /// KCalendarアイテムでマウスボタンが押されたときに発生する
        /// </summary>
        [Category("カレンダー"), Description("アイテム上でマウスボタンが押されたときに発生します。")]
        public event EventHandler<KCalendarItemMouseDownEventArgs>		KCalendarItemMouseDown;
        /// <summary>
        /// KCalendarセルでマウスボタンが押されたときに発生する
        /// </summary>
        [Category("カレンダー"), Description("セル上でマウスボタンが押されたときに発生します。")]
        public event EventHandler<KCalendarItemMouseDownEventArgs>		KCalendarCellMouseDown;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynoTec.PeldevexCalendar2"/> class.
        /// </summary>
        public PeldevexCalendar2() {
            InitializeComponent();
            hoverCellIdx = -1;
            hoverItemIdx = -1;
            today = DateTime.Today;
            BorderStyle = BorderStyle.None;
            // DrawFont must be set before InitializeMonthData, which derives lineHeight from it.
            // Assigning DrawFont later does not recompute lineHeight.
            DrawFont = Font;
            SatBgColor = Brushes.SkyBlue;
            SunBgColor = Brushes.Pink;
            SelectedCellIndex = -1;
            SelectedItemIndex = -1;
            // The arrays must exist before SetYearMonth, which lays out the cells and clears the
            // entry lists.
            InitializeMonthData();
            // The control opens on the current month with no entries, because SetYearMonth empties
            // every cell.
            SetYearMonth(today.Year, today.Month);
        }

        /// <summary>
        /// 月のデータを初期化する
        /// </summary>
        private void InitializeMonthData()
        {
            // There are always MAX_LENGTH (42) cells, so any month fits. CalculateHitBox lays out
            // only the first targetValue.Item3 * 7 of them.
            cells = new RectangleF[MAX_LENGTH];
            cellItems = new List<KCalendarItem>[MAX_LENGTH];
            for(int idx=0; idx<MAX_LENGTH; idx++) {
                cellItems[idx] = new List<KCalendarItem>();
            }

            holidayDic = new Dictionary<int, string>();
            // Height of one text line. The day-number row and each normal entry take this height.
            lineHeight = DrawFont.Height + 4;
            // TitleHeight starts at 0, so the cells begin at the top. A changed value takes effect
            // at the next CalculateHitBox, for example after a resize or SetYearMonth.
            TitleHeight = 0;
        }

        /// <summary>
        /// 祝日の辞書を設定する
        /// </summary>
        /// <param name="dic">辞書。年月日(yyyyMMdd)と祝日名</param>
        public void SetHolidays(Dictionary<int, string> dic)
        {
            // Keeps the caller's dictionary without redrawing. Keys are yyyyMMdd integers such as
            // 20240503.
            holidayDic = dic;
        }

        /// <summary>
        /// 年月を設定する
        /// </summary>
        /// <param name="year">年</param>
        /// <param name="month">月</param>
        public void SetYearMonth(int year, int month)
        {
            // Only the year and month are kept; the day is always 1.
            target = new DateTime(year, month, 1);
            // 月末
            int endDay = DateTime.DaysInMonth(target.Year, target.Month);
            int staYoubi = (int)target.DayOfWeek;
            // targetValue is (days in month, weekday of the 1st with Sunday as 0, rows needed). A
            // 30-day month starting on Friday needs (30 + 5 + 6) / 7 = 5 rows, and a 31-day month
            // starting on Saturday needs 6.
            int endLine = (endDay + staYoubi + 6) / 7;
            targetValue = Tuple.Create(endDay, staYoubi, endLine);

            // 和暦とタイトルを作る
            Gengou wareki = new Gengou(target.Year, target.Month);
            Title = string.Format("{0} {1} 年 {2} 月", wareki.Name, wareki.Year, target.Month);

            // Changing the month clears every cell's entries and the selection, so entries must be
            // added after this call.
            RemoveAllCellData();
            CalculateHitBox();
        }

        /// <summary>
        /// ヒットテスト用の矩形を作る
        /// </summary>
        protected void CalculateHitBox()
        {
            // Skips layout once the control is disposed, because CreateGraphics below would throw
            // ObjectDisposedException.
            if(this.IsDisposed) {
                return;
            }
            int w = this.Size.Width;
            int h = this.Size.Height;
            var font = DrawFont;
            // Float division keeps fractional widths, so the columns do not collect integer
            // rounding gaps.
            float calWidth = w / (float)MAX_COLUMNS;
            float calHeight = (h - TitleHeight) / (float)targetValue.Item3;

            // A Graphics from the control is needed only to measure entry text. It is disposed
            // after the loops.
            Graphics grp = this.CreateGraphics();

            // セル枠を作る
            for (int line = 0; line < targetValue.Item3; line++) {
                for (int wday = 0; wday < 7; wday++) {
                    int cellIdx = line * 7 + wday;
                    float y = TitleHeight + calHeight * line;
                    cells[cellIdx] = new RectangleF(calWidth * wday,
                                                    y,
                                                    calWidth,
                                                    calHeight);

                    // 最終行の最下部
                    if (line == MAX_ROWS-1) {
                        // Applies only when the month uses all six rows. The bottom row then
                        // absorbs any float rounding, so it ends exactly at the control height.
                        cells[cellIdx].Height = h - TitleHeight - (targetValue.Item3-1) * calHeight;
                    }
                    // 土曜日の右
                    if (wday == MAX_COLUMNS-1) {
                        // The Saturday column takes whatever width remains after six columns, so
                        // it ends at the control's right edge.
                        cells[cellIdx].Width = w - 6 * calWidth;
                    }

                    // Entries start one lineHeight below the cell top, under the day number.
                    y += lineHeight;

                    // セル内アイテム数分高さを計算して入れる
                    for (int i=0; i<cellItems[cellIdx].Count; i++) {
                        cellItems[cellIdx][i].cellRect = cells[cellIdx];
                        if (i == 0) {
                            cellItems[cellIdx][i].cellRect.Y = y;
                        }
                        else {
                            cellItems[cellIdx][i].cellRect.Y = cellItems[cellIdx][i-1].cellRect.Y + cellItems[cellIdx][i-1].cellRect.Height;
                        }
                        SizeF size = grp.MeasureString(cellItems[cellIdx][i].Text, font);
                        if (cellItems[cellIdx][i].AutoHeight && size.Width > cells[cellIdx].Width) {
                            cellItems[cellIdx][i].cellRect.Height = lineHeight + font.Height;
                        }
                        else {
                            cellItems[cellIdx][i].cellRect.Height = lineHeight;
                        }
                    }
                }
            }
            grp.Dispose();
            // Invalidate only queues a repaint, which then runs through the message loop.
            this.Invalidate();
        }

        /// <summary>
        /// 指定ポイントのヒットセルインデックスとアイテムインデックスを返す
        /// </summary>
        /// <returns>The hit index.</returns>
        /// <param name="loc">Location.</param>
        private Tuple< int, int, int >	GetHitIndex(Point loc)
        {
            // Returns (cell index, entry index, day of month), each -1 when not found. The day
            // stays -1 for cells outside the month, even when a cell and an entry were hit.
            int cellIdx = -1;
            int itemIdx = -1;

            int realDay = -1;

            int d = 0, day = 0;

            // セルを走査する
            for (int l = 0; l < targetValue.Item3; l++) {
                for (int w = 0; w < 7; w++) {
                    int i = l * 7 + w;

                    // day counts in-month cells as the scan passes them, so for an in-month hit it
                    // already equals that cell's date. With the 1st on Wednesday (Item2 is 3),
                    // cell 5 gives day 3.
                    var isInMonth = (i >= targetValue.Item2) && (day < targetValue.Item1);
                    if (isInMonth) {
                        day++;
                    }
                    if (cells[i].Contains(loc)) {
                        cellIdx = i;
                        // The point must lie in the cell first, so only the part of an entry
                        // inside its cell can match. The first entry rectangle containing the
                        // point wins.
                        for (int idx = 0; idx < cellItems[i].Count; idx++) {
                            if (cellItems[i][idx].cellRect.Contains(loc)) {
                                itemIdx = idx;
                                break;
                            }
                        }
                        if (!isInMonth) {
                            break;
                        }
                        realDay = day;

                        // This break only leaves the weekday loop. The row loop keeps scanning,
                        // but no later cell can contain the point because cells do not overlap.
                        break;
                    }
                }
            }
            return Tuple.Create(cellIdx, itemIdx, realDay);
        }

        /// <summary>
        /// トータルのテキスト表示領域の幅を変更する
        /// </summary>
        /// <param name="txt">Text.</param>
        /// <param name="lines">Lines.</param>
        protected void SetTextTotal(string txt = "", IList<string> lines = null)
        {
            // 総合欄が非表示の場合
            if (DisplayTotal == null) {
                // Without a DisplayTotal box there is nothing to update.
                return;
            }
            // Empty text clears the box and collapses its parent to width 0. RemoveAllCellData
            // takes this path.
            if (txt == "") {
                DisplayTotal.Clear();
                DisplayTotal.Parent.Width = 0;
                return;
            }
            DisplayTotal.Clear();
            DisplayTotal.Text = txt;
            using (Graphics grp = this.CreateGraphics()) {
                // Sizes the box, and then its parent, to the measured text width.
                DisplayTotal.Width = (int)grp.MeasureString(DisplayTotal.Text, DisplayTotal.Font).Width;
            }
            DisplayTotal.Parent.Width = DisplayTotal.Width;

            if (lines == null) {
                return;
            }
            // Each string is located with a case-sensitive Find, which selects its first
            // occurrence in the text. That selection is then switched to an underlined copy of the
            // box's font.
            foreach (var item in lines) {
                DisplayTotal.Find(item, RichTextBoxFinds.MatchCase);
                DisplayTotal.SelectionFont = new Font(DisplayTotal.Font.FontFamily, DisplayTotal.Font.Size, FontStyle.Underline);
            }
            // Clears the selection length so the last underlined match is not left selected.
            DisplayTotal.SelectionLength = 0;
        }

        /// <summary>
        /// 指定日付インデックスのデータ件数を返す
        /// </summary>
        /// <returns>The cel data num.</returns>
        /// <param name="cellIdx">Cel index.</param>
        public int	GetCellDataNum(int cellIdx)
        {
            // The index is not range-checked. Outside 0 to 41 the array access throws
            // IndexOutOfRangeException.
            return cellItems[cellIdx].Count;
        }

        /// <summary>
        /// 全てのカレンダーデータを削除する
        /// </summary>
        public void RemoveAllCellData()
        {
            // The selection is cleared because its indices would point at removed entries.
            SelectedCellIndex = -1;
            SelectedItemIndex = -1;
            foreach (var item in cellItems) {
                item.Clear();
            }
            // The layout and the total box are refreshed so the control shows an empty month.
            CalculateHitBox();
            SetTextTotal("");
        }

        /// <summary>
        /// コントロールサイズが変更された場合に発生する
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            // Every resize recomputes all cell and entry rectangles, because they are stored in
            // pixels.
            CalculateHitBox();
        }

        /// <summary>
        /// コントロールが描画される場合に発生する
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            int w = this.Size.Width;
            int h = this.Size.Height;
            var font = DrawFont;

            // アライメント
            StringFormat	cFormat = new StringFormat();
            // cFormat centres one unwrapped line vertically (day numbers and holiday names).
            // tFormat allows wrapping but shows only whole lines, trimming at a character. mFormat
            // draws memo text top-aligned without wrapping.
            cFormat.LineAlignment = StringAlignment.Center;
            cFormat.FormatFlags |= StringFormatFlags.NoWrap;
            StringFormat	tFormat = new StringFormat(StringFormatFlags.LineLimit);
            tFormat.LineAlignment = StringAlignment.Center;
            tFormat.Trimming = StringTrimming.Character;
            StringFormat	mFormat = new StringFormat();
            mFormat.FormatFlags |= StringFormatFlags.NoWrap;

            // The title is copied into the external label on each paint instead of being drawn on
            // the control.
            if (DisplayTitle != null) {
                DisplayTitle.Text = Title;
            }

            // Half-transparent white pen for the separator between stacked entries. It is disposed
            // after the cell loop.
            Pen	linePen = new Pen(Color.FromArgb(128, Color.White));
            linePen.DashStyle = DashStyle.Solid;

            // y counts days as in-month cells pass, giving each cell's date. It is not advanced
            // outside the month.
            int y = 0;
            for (int l = 0; l < targetValue.Item3; l++) {
                for (int wday = 0; wday < MAX_COLUMNS; wday++) {
                    var cellIdx = l * MAX_COLUMNS + wday;
                    RectangleF dayRct = cells[cellIdx];
                    dayRct.Height = lineHeight;

                    var isInMonth = cellIdx >= targetValue.Item2 && (y < targetValue.Item1);
                    if (isInMonth) {
                        y++;
                        // yyyyMMdd key for the holiday lookup. HATCH_NONE is 100, so year 2024,
                        // month 5, day 3 gives 20240503.
                        int hday = target.Year * 10000 + target.Month * HATCH_NONE + y;

                        Brush	drawColor = null;
                        // Sunday and Saturday are filled only when ToPaintBgColor is set, and they
                        // are never looked up in the holiday dictionary. A weekday holiday is
                        // always filled with SunBgColor.
                        switch (wday)
                        {
                            case 0:
                                if(ToPaintBgColor) {
                                    g.FillRectangle(SunBgColor, cells[cellIdx]);
                                }
                                drawColor = Brushes.Red;
                                break;

                            case 6:
                                if(ToPaintBgColor) {
                                    g.FillRectangle(SatBgColor, cells[cellIdx]);
                                }
                                drawColor = Brushes.Blue;
                                break;

                            default:
                                if (holidayDic.ContainsKey(hday)) {
                                    g.FillRectangle(SunBgColor, cells[cellIdx]);

                                    using (var sf = new Font(font.FontFamily, (float)(font.Size - 1.6))) {
                                        using (var setuneBrush = new SolidBrush(Color.FromArgb(0x33, 0x33, 0x33))) {
                                            // The leading spaces push the holiday name to the
                                            // right of the day number in the same row. The name
                                            // uses a font 1.6 units smaller.
                                            g.DrawString("        " + holidayDic[hday], sf, setuneBrush, dayRct, cFormat);
                                        }
                                    }
                                    drawColor = Brushes.Red;
                                } else {
                                    drawColor = Brushes.Black;
                                }
                                break;
                        }
                        g.DrawString(y.ToString(), font, drawColor, dayRct, cFormat);
                    }

                    // Entries are painted in list order, using the rectangles from
                    // CalculateHitBox.
                    for (int i=0; i<cellItems[cellIdx].Count; i++) {
                        RectangleF rc = cellItems[cellIdx][i].cellRect;
                        Color bgColor = cellItems[cellIdx][i].bgColor;
                        // マウスが乗っている
                        if (hoverCellIdx == cellIdx && hoverItemIdx == i) {
                            // The hovered entry is lightened with ControlPaint.Light at its full
                            // amount of 1.0.
                            bgColor = ControlPaint.Light(bgColor, 1.0f);
                        }

                        // はみ出す
                        if (rc.Y + lineHeight > cells[cellIdx].Y+ cells[cellIdx].Height) {
                            // A memo takes the rest of the cell inside the month, or the whole
                            // cell outside it, and its text is drawn only when that leaves a
                            // nonzero height. The new size is written back into cellRect, so later
                            // hit-tests use the changed rectangle.
                            if (cellItems[cellIdx][i].IsMemo) {
                                if(isInMonth) {
                                    cellItems[cellIdx][i].cellRect.Height = cells[cellIdx].Bottom - rc.Y;
                                }
                                else {
                                    cellItems[cellIdx][i].cellRect = cells[cellIdx];
                                }
                                if (cellItems[cellIdx][i].cellRect.Height != 0) {
                                    g.DrawString(cellItems[cellIdx][i].Text, font, Brushes.Black, cellItems[cellIdx][i].cellRect, mFormat);
                                }
                            }
                            else {
                                // ハッチング背景
                                using (HatchBrush hbrush = new HatchBrush(HatchStyle.SmallCheckerBoard, bgColor, Color.Transparent)) {
                                    g.FillRectangle(hbrush, rc.X, rc.Y, rc.Width, cells[cellIdx].Bottom - rc.Y);
                                }
                            }
                            if (i != 0) {
                                g.DrawLine(linePen, rc.X, rc.Y, rc.X + rc.Width, rc.Y);
                            }
                            if (cellItems[cellIdx][i].IsMemo) {
                                break;
                            }

                            // チェック
                            RectangleF	rcCh = dayRct;
                            rcCh.Size = new SizeF(lineHeight-6, lineHeight-6);
                            rcCh.Offset(14, 3);
                            g.FillRectangle(Brushes.PowderBlue, rcCh);
                            break;
                        }
                        else {
                            // A memo that fits also stretches to the cell bottom, or covers the
                            // whole cell outside the month, and that size is written back to
                            // cellRect.
                            if (cellItems[cellIdx][i].IsMemo) {
                                if(isInMonth) {
                                    cellItems[cellIdx][i].cellRect.Height = cells[cellIdx].Bottom - rc.Y;
                                }
                                else {
                                    cellItems[cellIdx][i].cellRect = cells[cellIdx];
                                }
                                g.DrawString(cellItems[cellIdx][i].Text, font, Brushes.Black, cellItems[cellIdx][i].cellRect, mFormat);
                            }
                            else {
                                // Only the local copy is clipped to the cell, so the stored
                                // cellRect keeps its full height.
                                if(rc.Y + rc.Height > cells[cellIdx].Y + cells[cellIdx].Height) {
                                    rc.Height = cells[cellIdx].Bottom - rc.Y;
                                }
                                // A hatch equal to HATCH_NONE selects a solid fill. Any other
                                // value is used as the HatchStyle.
                                if (cellItems[cellIdx][i].hatch != (HatchStyle)HATCH_NONE) {
                                    // ハッチング背景
                                    using (HatchBrush hbrush = new HatchBrush(cellItems[cellIdx][i].hatch, bgColor, Color.Transparent)) {
                                        g.FillRectangle(hbrush, rc);
                                    }
                                }
                                else {
                                    using (SolidBrush hbrush = new SolidBrush(bgColor)) {
                                        g.FillRectangle(hbrush, rc);
                                    }
                                }
                                // テキスト表示
                                g.DrawString(cellItems[cellIdx][i].Text, font, Brushes.Black, rc, tFormat);
                            }
                            // テキスト上側の罫線表示
                            if (i != 0) {
                                g.DrawLine(linePen, rc.X, rc.Y, rc.X + rc.Width, rc.Y);
                            }
                        }
                    }
                }
            }

            linePen.Dispose();

            // 水平線
            for (int i = 0; i < targetValue.Item3; i++) {
                // Row lines start at the title bottom and are spaced by cells[0]'s height. No line
                // is drawn along the bottom edge.
                float Y = TitleHeight + cells[0].Height * i;
                g.DrawLine(Pens.Silver, 0, Y, w, Y);
            }
            // 垂直線
            for (int i = 1; i < 7; i++) {
                float X = cells[0].Width * i;
                g.DrawLine(Pens.Silver, X, TitleHeight, X, h);
            }

            // 今日の枠表示
            if (today.Year == target.Year && today.Month == target.Month) {
                // Same day-to-cell mapping as elsewhere: cell index = weekday of the 1st + day -
                // 1.
                RectangleF	bRect = cells[targetValue.Item2 + today.Day - 1];
                // A rectangle touching the right or bottom edge is shrunk by half a pixel so its
                // outline stays inside the control.
                if (w == bRect.Right) {
                    bRect.Width -= 0.5f;
                }
                if (h == bRect.Bottom) {
                    bRect.Height -= 0.5f;
                }
                g.DrawRectangle(Pens.Black, bRect.X, bRect.Y, bRect.Width, bRect.Height);
            }
            // 選択済み項目
            if (SelectedCellIndex != -1 && SelectedItemIndex != -1) {
                // The selected entry's outline is clipped to its cell, matching the clipped fill.
                RectangleF rc = cellItems[SelectedCellIndex][SelectedItemIndex].cellRect;
                if (rc.Y + rc.Height > cells[SelectedCellIndex].Y + cells[SelectedCellIndex].Height) {
                    rc.Height = cells[SelectedCellIndex].Bottom - rc.Y;
                }
                if (w == rc.Right) {
                    rc.Width -= 0.5f;
                }
                if (h == rc.Bottom) {
                    rc.Height -= 0.5f;
                }
                g.DrawRectangle(Pens.Black, rc.X, rc.Y, rc.Width, rc.Height);
            }
        }

        /// <summary>
        /// コントロール上でマウスボタンが押されると発生する
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Clicks in the title band above the grid are ignored and leave the current selection
            // unchanged.
            if (e.Y - TitleHeight < 0) {
                return;
            }

            var mIdx = GetHitIndex(e.Location);
            // Repaints only when the selection actually changes.
            if (SelectedCellIndex != mIdx.Item1 || SelectedItemIndex != mIdx.Item2) {
                this.Invalidate();
            }
            SelectedCellIndex = mIdx.Item1;
            SelectedItemIndex = mIdx.Item2;
            int realDay = mIdx.Item3;
            // Hitting an entry raises KCalendarItemMouseDown. Hitting a cell without an entry
            // raises KCalendarCellMouseDown with item index -1 and no entry. Missing every cell
            // raises neither event but still clears the selection.
            if (SelectedCellIndex != -1 && SelectedItemIndex != -1) {
                OnKCalendarItemMouseDown(new KCalendarItemMouseDownEventArgs(SelectedCellIndex, SelectedItemIndex, realDay, cellItems[SelectedCellIndex][SelectedItemIndex]));
            }
            else if(SelectedCellIndex != -1){
                OnKCalendarCellMouseDown(new KCalendarItemMouseDownEventArgs(SelectedCellIndex, SelectedItemIndex, realDay, null));
            }
        }

        /// <summary>
        /// コントロール上にマウスポインタが移動したときに発生する
        /// </summary>
        /// <param name="e">E.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            var mIdx = GetHitIndex(e.Location);
            // Repaints when the hovered entry index changes, or when the cell changes while an
            // entry was hovered, so the lightened colour follows the pointer.
            if ((hoverCellIdx != mIdx.Item1 && hoverItemIdx != -1) || hoverItemIdx != mIdx.Item2) {
                this.Invalidate();
            }
            hoverCellIdx = mIdx.Item1;
            hoverItemIdx = mIdx.Item2;
        }

        /// <summary>
        /// KCalendarアイテムMouseDownイベントを発生させる
        /// </summary>
        /// <param name="e">E.</param>
        protected virtual void OnKCalendarItemMouseDown(KCalendarItemMouseDownEventArgs e)
        {
            // Handlers are invoked only when subscribed. Derived controls can override this method
            // to react before or instead of raising the event.
            if(KCalendarItemMouseDown != null) {
                KCalendarItemMouseDown(this, e);
            }
        }

        /// <summary>
        /// KCalendarセルMouseDownイベントを発生させる
        /// </summary>
        /// <param name="e">E.</param>
        protected virtual void OnKCalendarCellMouseDown(KCalendarItemMouseDownEventArgs e)
        {
            // Same pattern as the item event. ItemIndex is -1 and the entry is null for cell
            // clicks.
            if(KCalendarCellMouseDown != null) {
                KCalendarCellMouseDown(this, e);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the container created in InitializeComponent before the base control.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
        }
    }

    /// <summary>
    /// KCalendarアイテムMouseDownイベントのデータを提供します。
    /// </summary>
    public class KCalendarItemMouseDownEventArgs : EventArgs
    {
        /// <summary>
        /// 押されたセルのインデックス
        /// </summary>
        public Int32	CellIndex;
        /// <summary>
        /// 押されたカレンダー項目インデックス
        /// </summary>
        public Int32	ItemIndex;
        /// <summary>
        /// 日付
        /// </summary>
        public Int32	DayIndex;
        /// <summary>
        /// 押されたカレンダー項目
        /// </summary>
        public KCalendarItem	KCalendarItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="SynoTec.KCalendarItemMouseDownEventArgs"/> class.
        /// </summary>
        /// <param name="cellIdx">押されたセルのインデックス</param>
        /// <param name="itemIdx">押されたカレンダー項目インデックス</param>
        /// <param name="dayIdx">日付</param>
        /// <param name="calendarItem">押されたカレンダー項目</param>
        public KCalendarItemMouseDownEventArgs(Int32 cellIdx, Int32 itemIdx, Int32 dayIdx, KCalendarItem calendarItem)
        {
            // DayIndex holds the day of the month, or -1 when the cell lies outside the month.
            // ItemIndex is -1 for cell events, where the entry is null.
            CellIndex = cellIdx;
            ItemIndex = itemIdx;
            DayIndex = dayIdx;
            KCalendarItem = calendarItem;
        }
    }
}
