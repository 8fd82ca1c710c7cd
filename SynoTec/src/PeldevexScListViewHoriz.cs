/*
 * Draws a day grid with one column per key of the inherited allItems and 24 hourly rows running
 * down the control, and places each schedule item as a rectangle by its start and end times.
 * GetCellSize splits the control's size into column and hour-row sizes. SetItemRect turns hhmm
 * times into pixels with those sizes, and OnPaint draws the grid, the items and the names from the
 * stored rectangles. OnMouseMove sets the hovered row and column. ViewTimerTick watches the
 * parent's scroll position so OnPaint can keep the column names visible at the top of the view.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace SynoTec
{
    [ToolboxItem(true)]
    public class PeldevexScListViewHoriz : PeldevexScListView
    {
        /// <summary>
        /// TimeWidth is the left band for hour labels, and NameHeight is the top band for column
        /// names; every x and y offset below starts after these bands.
        /// </summary>
        public int TimeWidth;		// 時刻(24時間)の幅
        public int NameHeight;		// 利用者名の高さ

        public PeldevexScListViewHoriz()
        {
            TimeWidth = 40;
            NameHeight = 20;

            // The minimum row height is the font height plus 2, so one line of text fits in each
            // hour. A maximum of 0 means no cap, because GetCellSize only applies a maximum above
            // 0.
            MinimumCellSize = new System.Drawing.Size(100, DrawFont.Height + 2);
            MaximumCellSize = new System.Drawing.Size(180, 0);
        }

        protected override SizeF GetCellSize()
        {
            // With Width 640, TimeWidth 40 and 3 columns, w becomes 600, which is more than 300,
            // so cellW is 200 and is then capped to 180. Heights work the same way over 24 rows.
            int w = this.Width;
            int cellW;
            int h = this.Height;
            int cellH;

            w = w - TimeWidth;
            // The Count check avoids dividing by zero. With no items, or too little room, the
            // minimum width is used and the control's MinimumSize makes the parent scroll.
            if (allItems.Count != 0 && w > MinimumCellSize.Width * allItems.Count)
            {
                // 目一杯広げる
                cellW = w / allItems.Count;
                if (MaximumCellSize.Width > 0 && cellW > MaximumCellSize.Width)
                {
                    cellW = MaximumCellSize.Width;
                }
            }
            else
            {
                cellW = MinimumCellSize.Width;
            }
            h = h - NameHeight;
            if (h > MinimumCellSize.Height * 24)
            {
                cellH = h / 24;
                if (MaximumCellSize.Height > 0 && cellH > MaximumCellSize.Height)
                {
                    cellH = MaximumCellSize.Height;
                }
            }
            else
            {
                cellH = MinimumCellSize.Height;
            }

            return new SizeF(cellW, cellH);
        }

        protected override void CalculateLayerMap()
        {
            base.CalculateLayerMap();
            // Sizes the control so that cells never have to go below their minimum: with 3
            // columns, the minimum width is 40 + 100 * 3 = 340.
            MinimumSize =
                new Size(
                    TimeWidth + MinimumCellSize.Width * allItems.Count,
                    NameHeight + MinimumCellSize.Height * 24);
        }

        protected override void SetItemRect(
            PeldevexScListViewItem item, SizeF cellSizeF,
            int column, int row, int length, int current)
        {
            Size cellSize = Size.Round(cellSizeF);

            // Turns an hhmm value into minutes after midnight: 930 gives 9 * 60 + 30 = 570.
            int st = (item.StHm / 100) * 60 + item.StHm % 100;
            int ed = (item.EdHm / 100) * 60 + item.EdHm % 100;
            // Items that share a column are split into length equal lanes, and current picks the
            // lane. With cellW 180 and length 3, each lane is 60 wide, and current 2 starts 120
            // into the column. Integer division drops any remainder.
            int x = TimeWidth + cellSize.Width * column + cellSize.Width / length * current;
            int y = NameHeight + st * cellSize.Height / 60;
            int w = cellSize.Width / length;
            // The height is the difference of two rounded-down positions, so an item ending at
            // 10:00 meets one starting at 10:00 with no gap or overlap.
            int h = ed * cellSize.Height / 60
                - st * cellSize.Height / 60;

            item.colNum = column;
            item.rowNum = row;
            item.cellRect = new RectangleF(x, y, w, h);
        }

        protected override void ViewTimerTick(object sender, EventArgs e)
        {
            if (this.Parent == null)
            {
                return;
            }

            dispRect = this.Parent.DisplayRectangle;
            // -dispRect.Y is taken as how far the parent has scrolled. Once it passes NameHeight,
            // the name band is out of view and OnPaint draws a copy at the top of the visible
            // area.
            bool showNow = (-dispRect.Y) > NameHeight;
            // The control is invalidated only when the flag changes, so ticks that find no change
            // do not repaint.
            if (isShown != showNow)
            {
                isShown = showNow;
                this.Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            RectangleF rectF;
            SizeF sz = GetCellSize();
            float widthF = this.Width;
            // Column hit-tests stop at the bottom of the 24th row rather than at the control's
            // height.
            float heightF = NameHeight + sz.Height * 24;
            Point mpt = this.PointToClient(Cursor.Position);
            RectangleF foundRowF = RectangleF.Empty;		// マウスの直下の時間
            RectangleF foundColF = RectangleF.Empty;		// マウスの直下の列

            // Hour rows span the full width, including the label band, so hovering over an hour
            // label also highlights its row.
            rectF = new RectangleF(0, 0, widthF, sz.Height);

            for (int i = 0; i < 24; i++)
            {
                rectF.Y = NameHeight + sz.Height * i;
                if (rectF.Contains(mpt))
                {
                    foundRowF = rectF;
                    break;
                }
            }

            rectF = new RectangleF(0, 0, sz.Width, heightF);
            for (int i = 0; i < allItems.Count; i++)
            {
                rectF.X = TimeWidth + sz.Width * i;
                if (rectF.Contains(mpt))
                {
                    foundColF = rectF;
                    break;
                }
            }

            bool needRedraw = false;
            if (hoverTimeLine != foundRowF)
            {
                needRedraw = true;
                hoverTimeLine = foundRowF;
            }
            if (hoverUserLine != foundColF)
            {
                needRedraw = true;
                hoverUserLine = foundColF;
            }
            // Turning the timer off and back on when the hover changes restarts its interval, so
            // the next scroll check comes one full interval after the last hover change.
            viewTimer.Enabled = !needRedraw;
            viewTimer.Enabled = true;
            if (needRedraw)
            {
                this.Invalidate();
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            g.Clear(Color.White);

            int y;
            Font font = DrawFont;
            Color textColor = Color.FromArgb(0x33, 0x33, 0x33);
            Size cellsz = Size.Round(GetCellSize());
            int widthI = this.Width;
            int heightI = NameHeight + cellsz.Height * 24;

            // 時間線を描画する
            using (Pen linePen = new Pen(Color.Gainsboro))
            {
                linePen.DashStyle = DashStyle.Dot;
                // Rows under 20 pixels high centre the hour label vertically. Taller rows place it
                // 5 pixels below the hour line.
                int offset = cellsz.Height < 20 ? 0 : 5;
                Rectangle rect = new Rectangle(0, 0, TimeWidth, cellsz.Height - offset);
                TextFormatFlags fmt = TextFormatFlags.Right;
                if (offset == 0)
                {
                    fmt = fmt | TextFormatFlags.VerticalCenter;
                }

                for (int i = 0; i < 24; i++)
                {
                    y = NameHeight + cellsz.Height * i;
                    rect.Y = y + offset;
                    TextRenderer.DrawText(g, String.Format("{0:00}:00", i), font, rect, textColor, fmt);
                    g.DrawLine(Pens.Gainsboro, 0, y, widthI, y);
                    // The dotted half-hour line starts at TimeWidth so it does not cross the
                    // labels. The solid line at the hour runs the full width.
                    y += cellsz.Height / 2;
                    g.DrawLine(linePen, TimeWidth, y, widthI, y);
                }
                // Closes the grid with a line at the 24:00 position.
                y = NameHeight + cellsz.Height * 24;
                g.DrawLine(Pens.Gainsboro, 0, y, widthI, y);
            }

            // マウス位置の行と列にうっすら青色を塗る
            if (!hoverTimeLine.IsEmpty || !hoverUserLine.IsEmpty)
            {
                // An alpha of 4 gives a faint tint, and where the row and the column cross, the
                // tint is applied twice.
                using (SolidBrush hoverFill = new SolidBrush(Color.FromArgb(4, Color.Blue)))
                {
                    if (!hoverTimeLine.IsEmpty)
                    {
                        g.FillRectangle(hoverFill, hoverTimeLine);
                    }
                    if (!hoverUserLine.IsEmpty)
                    {
                        g.FillRectangle(hoverFill, hoverUserLine);
                    }
                }
            }

            // スケジュールを描く
            RectangleF selectRectF = RectangleF.Empty;
            foreach (KeyValuePair<int, List<PeldevexScListViewItem>> cell in allItems)
            {
                // Only the first item of each column draws the name in the fixed top band.
                bool sameUserDone = true;
                foreach (PeldevexScListViewItem item in cell.Value)
                {
                    RectangleF rect;

                    // 背景
                    Color bgColor = item.BgColor;
                    if (hoverItem == item)
                    {
                        bgColor = ControlPaint.Light(bgColor, 1f);
                    }
                    using (SolidBrush bgBrush = new SolidBrush(bgColor))
                    {
                        rect = item.cellRect;
                        rect.Inflate(-1, -1);
                        // Inflate then Offset keep the origin but make the rectangle 2 pixels
                        // narrower and shorter, leaving a gap before the next item. The 1-pixel
                        // floor keeps zero-length items visible.
                        rect.Offset(-1, -1);
                        if (rect.Width < 1)
                        {
                            rect.Width = 1;
                        }
                        if (rect.Height < 1)
                        {
                            rect.Height = 1;
                        }
                        RectangleF rectS = rect;
                        // The shadow is drawn 6 pixels right and 2 pixels down before the fill, so
                        // the fill covers the part where they overlap.
                        rectS.Offset(6, 2);
                        DrawDropShadow(g, rectS);
                        g.FillRectangle(bgBrush, rect);
                    }

                    // ユーザー名
                    if (sameUserDone)
                    {
                        sameUserDone = false;
                        TextRenderer.DrawText(g, item.Name, font,
                            new Rectangle(TimeWidth + cellsz.Width * item.colNum, 0,
                                cellsz.Width, NameHeight), textColor);
                    }

                    // 本文
                    string strSch = String.Format("{0:00}:{1:00}～{2:00}:{3:00} {4}",
                        item.StHm / 100, item.StHm % 100,
                        item.EdHm / 100, item.EdHm % 100,
                        item.Text);
                    // The text goes into the full cellRect with word wrap. An item from 930 to
                    // 1000 starts with "09:30～10:00".
                    TextRenderer.DrawText(g, strSch, font,
                        System.Drawing.Rectangle.Round(item.cellRect), Color.Black,
                        TextFormatFlags.WordBreak);

                    // 選択マーク
                    if (SelectedItem == item)
                    {
                        // The outline is kept and drawn after everything else so that later items
                        // cannot paint over it.
                        selectRectF = item.cellRect;
                    }
                }
            }

            // ヘッダー再検査
            if (this.Parent != null)
            {
                // A header position recorded before the parent scrolled again is dropped until the
                // next tick recomputes it.
                isShown = isShown && (this.dispRect == this.Parent.DisplayRectangle);
            }

            // 利用者名
            if (isShown && allItems.Count > 0)
            {
                // 時刻見出しの下を白くする
                Rectangle rect = new Rectangle(
                    TimeWidth + 1, -dispRect.Y, widthI, DrawFont.Height + 2);
                // Whites out a font-height strip at the current scroll top so that the floating
                // names are drawn over blank space, not over items.
                g.FillRectangle(Brushes.White, rect);

                rect.Width = cellsz.Width;
                foreach (KeyValuePair<int, List<PeldevexScListViewItem>> kvp in allItems)
                {
                    // Each column's name comes from its first item.
                    PeldevexScListViewItem item = kvp.Value.First();
                    rect.X = TimeWidth + cellsz.Width * item.colNum;
                    TextRenderer.DrawText(g, item.Name, font, rect, textColor);
                }
            }

            // スケジュールの外枠を線で区切る
            for (int i = 0; i <= allItems.Count; i++)
            {
                // y holds an x position here: there are Count + 1 vertical separators, one on each
                // side of every column, from the name band to the bottom of the grid.
                y = TimeWidth + cellsz.Width * i;
                g.DrawLine(Pens.Gainsboro, y, NameHeight, y, heightI);
            }

            if (!selectRectF.IsEmpty)
            {
                g.DrawRectangle(Pens.Black, selectRectF.X, selectRectF.Y, selectRectF.Width, selectRectF.Height);
            }
        }
    }
}
