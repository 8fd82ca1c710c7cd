/*
 * Draws a month grid of up to six week rows under a title line in a WinForms control, and stores
 * up to 16 coloured text entries per cell in fixed arrays indexed by cell number (row * 7 +
 * weekday, Sunday first). SetYM sets the weekday of the 1st, the day count and the row count.
 * AddDayData/AddCelData, UpdateData and RemoveData change entries, and Sort orders them with
 * CalendarItemCmp. The Paint handler computes every cell and entry rectangle and records how many
 * entries fit in each cell. The MouseDown handler hit-tests against those stored rectangles, so
 * clicks only find entries after a paint has run, and it raises ItenSelected.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;

namespace SynoTec
{
    public class PeldevexCalendar : UserControl
    {
        /// <summary>
        /// Edge flags for Border, combined with bitwise OR. For example, BorderLeft | BorderTop is
        /// 5, and Paint then draws the left and top edges.
        /// </summary>
        public const int	BorderLeft = 0x01;
        public const int	BorderRight = 0x02;
        public const int	BorderTop = 0x04;
        public const int	BorderBottom = 0x08;
        /// <summary>
        /// Bit set read by Paint. The setter stores it without redrawing, so a change shows on the
        /// next paint.
        /// </summary>
        private int			m_border;
        [System.ComponentModel.DefaultValue(0)]
        public int Border { set { m_border = value; } }

        /// <summary>
        /// Captured once in the constructor. Paint outlines this day's cell only while the shown
        /// year and month match it.
        /// </summary>
        private DateTime	m_today;

        public int			m_year;
        public int			m_month;
        /// <summary>
        /// Weekday of the 1st (Sunday is 0), which is also the cell index of day 1. Day d sits in
        /// cell d + m_dow - 1.
        /// </summary>
        private int			m_dow;
        private int			m_days;
        /// <summary>
        /// Number of week rows in use, 4 to 6. Paint divides the control height below the title by
        /// this value.
        /// </summary>
        private int			m_wks;

        /// <summary>
        /// Per-cell rectangles filled by Paint. The 42 slots cover six rows of seven days.
        /// </summary>
        private RectangleF[]	m_cel_rct;
        /// <summary>
        /// Stored entry count per cell (at most MAX_DAT_NUM), next to how many of those entries
        /// Paint could fit. Hit-testing uses only the displayed count.
        /// </summary>
        private int[]			m_itm_num;
        private int[]			m_itm_disp_num;

        /// <summary>
        /// Entry rectangles per cell and slot. Paint rewrites them, and MouseDown and the selection
        /// outline read them.
        /// </summary>
        private RectangleF[,]	m_itm_rct;
        private CalendarItem[,]	m_itm;
        /// <summary>
        /// Cell and slot of the selected entry, or -1 when nothing is selected. Every data change
        /// resets them, because removing and sorting move entries to other slots.
        /// </summary>
        private int				m_selected_cel = -1;
        private int				m_selected_idx = -1;

        private const int		MAX_DAT_NUM = 16;

        /// <summary>
        /// Holiday keys as yyyyMMdd integers, matched against hday in Paint. Null is allowed and
        /// means no holidays.
        /// </summary>
        private List<int>	m_holidays;
        private bool		m_sat_sun_back;

        private System.ComponentModel.IContainer	components;

        public delegate void	ItenSelectedEventHandler(Object sender, CalendarSelectedItem itm);
        public event			ItenSelectedEventHandler		ItenSelected;

        public PeldevexCalendar()
        {
            // InitData must run before SetYM, because SetYM calls Refresh and painting reads the
            // arrays that InitData allocates.
            InitializeComponent();

            InitData();

            m_today = System.DateTime.Now;
            SetYM(m_today.Year, m_today.Month);
        }

        public void SetHoliday(List<Int32> holidays)
        {
            // Stores the caller's list reference without redrawing.
            m_holidays = holidays;
        }

        public void SetSatSunBack(bool OnOff)
        {
            m_sat_sun_back = OnOff;
        }

        public void InitData()
        {
            // Allocating fresh arrays discards every entry. The selection indices are not reset
            // here.
            m_cel_rct = new RectangleF[42];
            m_itm_num = new int[42];
            m_itm_disp_num = new int[42];

            m_itm_rct = new RectangleF[42, MAX_DAT_NUM];
            m_itm = new CalendarItem[42, MAX_DAT_NUM];
        }

        public int GetCelDataNum(int cel)
        {
            // A cell index outside 0 to 41 reports 0 entries instead of throwing.
            if (cel < 0 || cel >= 42) {
                return 0;
            }
            return m_itm_num[cel];
        }

        public int GetCelIdx(int cel, string key)
        {
            if (cel < 0 || cel >= 42) {
                return -1;
            }
            // Linear search with string equality over the stored entries. Returns the first
            // matching slot, or -1 when nothing matches or the cell is out of range.
            for (int i = 0; i < m_itm_num[cel]; i++) {
                if (m_itm[cel, i].m_key == key) {
                    return i;
                }
            }
            return -1;
        }

        public void SetYM(int year, int month)
        {
            // Entries are not cleared when the month changes, so existing data stays at the same
            // cell indexes under the new month.
            m_year = year;
            m_month = month;

            DateTime date = new DateTime(year, month, 1);
            m_dow = (int)((date.DayOfWeek));

            m_days = 28;
            // Probes upward from 28 until PeldevexUtil.CheckDate rejects a day, then steps back
            // one, so m_days ends as the last valid day (28 to 31).
            while (m_days <= 32) {
                if (PeldevexUtil.CheckDate(m_year, m_month, m_days) == false) {
                    m_days--;
                    break;
                }
                m_days++;
            }

            // Rounds the cells in use up to whole weeks. A 31-day month starting on Saturday needs
            // (31 + 6 + 6) / 7 = 6 rows, and a 28-day February starting on Sunday needs (28 + 0 +
            // 6) / 7 = 4.
            m_wks = (m_days + m_dow + 6) / 7;
            this.Refresh();
        }

        public void AddDayData(int day, string key, int r, int g, int b, string txt)
        {
            // Maps a day of the month to its cell. With the 1st on Wednesday (m_dow 3), day 10
            // goes to cell 12.
            AddCelData(day + m_dow - 1, key, r, g, b, txt);
        }

        public bool AddCelData(int cel, string key, int r, int g, int b, string txt)
        {
            // Returns false when the cell already holds MAX_DAT_NUM entries. The cell index is not
            // range-checked, so a value outside 0 to 41 throws IndexOutOfRangeException. New
            // entries are appended unsorted until Sort is called.
            m_selected_cel = -1;
            m_selected_idx = -1;

            if (m_itm_num[cel] == MAX_DAT_NUM) {
                return false;
            } else {
                m_itm[cel, m_itm_num[cel]] = new CalendarItem();
                m_itm[cel, m_itm_num[cel]].m_key    = key;
                m_itm[cel, m_itm_num[cel]].m_txt    = txt;
                m_itm[cel, m_itm_num[cel]].m_bg_color	= Color.FromArgb(r, g, b);
                m_itm_num[cel]++;
            }
            return true;
        }

        public void Sort()
        {
            // Sorts every cell without repainting each one, then repaints once at the end.
            for (int i = 0; i < 42; i++) {
                Sort(i, false);
            }
            this.Refresh();
        }

        public void Sort(int cel, bool redraw = true)
        {
            // Copies the cell's occupied slots to a temporary array, sorts them with
            // CalendarItemCmp and writes them back. Cells with 0 or 1 entries are left unchanged.
            if (m_itm_num[cel] > 1) {
                IComparer	comparer = new CalendarItemCmp();
                CalendarItem[]	tem = new CalendarItem[m_itm_num[cel]];
                for (int i = 0; i < m_itm_num[cel]; i++) {
                    tem[i] = m_itm[cel, i];
                }
                System.Array.Sort(tem, comparer);
                for (int i = 0; i < m_itm_num[cel]; i++) {
                    m_itm[cel, i] = tem[i];
                }
            }
            if (redraw) {
                this.Refresh();
            }
        }

        public void UpdateData(int cel, int idx, string key, int r, int g, int b, string txt)
        {
            m_selected_cel = -1;
            m_selected_idx = -1;

            // Overwrites the entry in place and then re-sorts the cell, so the entry may move to
            // another index. GetCelIdx can find it again by key.
            m_itm[cel, idx].m_key    = key;
            m_itm[cel, idx].m_txt    = txt;
            m_itm[cel, idx].m_bg_color	= Color.FromArgb(r, g, b);
            Sort(cel, true);
        }

        public void RemoveData(int cel, int idx)
        {
            m_selected_cel = -1;
            m_selected_idx = -1;

            // Shifts the later entries down one slot over the removed one. The old last slot keeps
            // its reference, but it now lies past the count and is ignored.
            m_itm_num[cel]--;
            for (int i = idx; i < m_itm_num[cel]; i++) {
                m_itm[cel, i] = m_itm[cel, i+1];
            }
            Sort(cel, true);
        }

        private void PeldevexCalendar_SizeChanged(object sender, EventArgs e)
        {
            this.Refresh();
        }

        private void PeldevexCalendar_Paint(object sender, PaintEventArgs e)
        {
            Graphics	g = e.Graphics;

            // Max 6行(5週間の月 2月の一日が日曜日からのばあい)
            // +1 は年月を表示する分の余裕
            int	line_height = Control.DefaultFont.Height + 4;
            // Integer division leaves some pixels over. The Saturday column takes the remainder
            // (the w == 6 case below) so the grid reaches the right edge.
            int	cel_width = this.Size.Width / 7;
            // The rows below the title line share the remaining height equally.
            int	cel_height = (this.Size.Height - line_height) / m_wks;

            System.Drawing.RectangleF	title = new System.Drawing.RectangleF();
            title.X = 0;
            title.Y = 0;
            title.Width = this.Size.Width;
            title.Height = line_height;

            StringFormat	format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            format.LineAlignment = StringAlignment.Center;
            Gengou	wareki = new Gengou(m_year, m_month);
            g.DrawString(string.Format("{0} {1} 年 {2} 月", wareki.Name, wareki.Year, m_month),
                Control.DefaultFont, Brushes.Black, title, format);

            StringFormat	format2 = new StringFormat();
            format2.LineAlignment = StringAlignment.Center;
            format2.FormatFlags |= StringFormatFlags.NoWrap;
            StringFormat	format3 = new StringFormat();
            format3.LineAlignment = StringAlignment.Near;
            format3.FormatFlags |= StringFormatFlags.NoWrap;

            // セル枠を作る
            for (int l = 0; l < m_wks; l++) {
                for (int w = 0; w < 7; w++) {
                    int i = l * 7 + w;
                    m_cel_rct[i].X = cel_width * w;
                    m_cel_rct[i].Y = line_height + cel_height * l;
                    m_cel_rct[i].Width = cel_width;
                    if (w == 6) {
                        m_cel_rct[i].Width = this.Size.Width - 6 * cel_width;
                    }
                    m_cel_rct[i].Height = cel_height;

                    // y marks where the first entry starts. In-month cells move it down one line
                    // to leave room for the day number.
                    int	y = line_height + cel_height * l;
                    if (i >= m_dow && i < m_days + m_dow) {
                        // 日の部分だけ十分な高さが取れない
                        RectangleF day_rct = m_cel_rct[i];
                        day_rct.Height = line_height;

                        y += line_height;

                        // Builds a yyyyMMdd integer for the holiday lookup. For example, year
                        // 2024, month 5, day 3 gives 20240503.
                        int	hday = m_year * 10000 + m_month * 100 + i - m_dow + 1;

                        RectangleF	brct = m_cel_rct[i];
                        // The background fill is inset by one pixel, so the grid lines drawn
                        // afterwards stay visible.
                        brct.Inflate(new Size(-1, -1));

                        // Sundays are always red and Saturdays always blue. Only weekday cells are
                        // looked up in the holiday list, and a weekday holiday is filled pink even
                        // when m_sat_sun_back is off.
                        switch (w) {
                        case 0:
                            if (m_sat_sun_back) g.FillRectangle(Brushes.Pink, brct);
                            g.DrawString((i - m_dow +1).ToString(), Control.DefaultFont, Brushes.Red, day_rct, format);
                            break;
                        case 6:
                            if (m_sat_sun_back) g.FillRectangle(Brushes.SkyBlue, brct);
                            g.DrawString((i - m_dow +1).ToString(), Control.DefaultFont, Brushes.Blue, day_rct, format);
                            break;
                        default:
                            if (m_holidays != null && m_holidays.Contains(hday)) {
                                g.FillRectangle(Brushes.Pink, brct);
                                g.DrawString((i - m_dow +1).ToString(), Control.DefaultFont, Brushes.Red, day_rct, format);
                            } else {
                                g.DrawString((i - m_dow +1).ToString(), Control.DefaultFont, Brushes.Black, day_rct, format);
                            }
                            break;
                        }
                    }

                    // 日の数
                    m_itm_disp_num[i] = 0;
                    // m_itm_disp_num is recomputed for every painted cell, including cells outside
                    // the month, which AddCelData can also fill.
                    for (int j = 0; j < m_itm_num[i]; j++) {
                        m_itm_rct[i,j] = m_cel_rct[i];
                        m_itm_rct[i,j].Y = y + j * line_height;
                        m_itm_rct[i,j].Height = line_height;

                        // はみ出しチェック
                        if (m_itm_rct[i,j].Y + line_height > m_cel_rct[i].Y + m_cel_rct[i].Height) {
                            break; //　はみ出すのでやめ
                        }

                        // Entries with this key get no colour fill, and their rectangle stretches
                        // to the cell's bottom edge.
                        if (m_itm[i,j].m_key == "9999") { // チェックマークは下に詰めて改行禁止で表示
                            m_itm_rct[i,j].Height = m_cel_rct[i].Bottom - m_itm_rct[i,j].Y;
                            g.DrawString(m_itm[i,j].m_txt, Control.DefaultFont, Brushes.Black, m_itm_rct[i,j], format3);
                        } else {
                            // Every other entry is filled with its own stored colour before its
                            // text is drawn.
                            g.FillRectangle(new SolidBrush(m_itm[i,j].m_bg_color), m_itm_rct[i,j]);
                            g.DrawString(m_itm[i,j].m_txt, Control.DefaultFont, Brushes.Black, m_itm_rct[i,j], format2);
                        }

                        m_itm_disp_num[i]++;
                    }
                }
            }

            // 水平線
            for (int i = 0; i < m_wks; i++) {
                g.DrawLine(Pens.Silver, 0,
                    line_height + cel_height * i,
                    this.Size.Width,
                    line_height + cel_height * i);
            }
            // 垂直線
            for (int i = 1; i < 7; i++) {
                g.DrawLine(Pens.Silver, i * cel_width,
                    line_height,
                    i * cel_width,
                    this.Size.Height);
            }

            int	right = this.Size.Width - 1;
            int	bottom = this.Size.Height - 1;

            if ((m_border & BorderLeft) == BorderLeft) {
                g.DrawLine(Pens.Silver, 0, 0, 0, bottom);
            }
            if ((m_border & BorderRight) == BorderRight) {
                g.DrawLine(Pens.Silver, right, 0, right, bottom);
            }
            if ((m_border & BorderTop) == BorderTop) {
                g.DrawLine(Pens.Silver, 0, 0, right, 0);
            }
            if ((m_border & BorderBottom) == BorderBottom) {
                g.DrawLine(Pens.Silver, 0, bottom, right, bottom);
            }

            // 今日の枠表示
            if (m_today.Year == m_year && m_today.Month == m_month) {
                // Today's cell uses the same day-to-cell mapping as AddDayData.
                g.DrawRectangle(Pens.Black, m_cel_rct[m_dow + m_today.Day-1].X,
                    m_cel_rct[m_dow + m_today.Day-1].Y,
                    m_cel_rct[m_dow + m_today.Day-1].Width,
                    m_cel_rct[m_dow + m_today.Day-1].Height);
            }

            // 選択済み項目
            if (m_selected_cel != -1 && m_selected_idx != -1) {
                // Uses the rectangles computed earlier in this same paint, so the outline follows
                // the entry's current position.
                g.DrawRectangle(Pens.Black, m_itm_rct[m_selected_cel,m_selected_idx].X,
                    m_itm_rct[m_selected_cel,m_selected_idx].Y,
                    m_itm_rct[m_selected_cel,m_selected_idx].Width,
                    m_itm_rct[m_selected_cel,m_selected_idx].Height);
            }

            return ;
        }

        private void PeldevexCalendar_MouseDown(object sender, MouseEventArgs e)
        {
            // Finds the first stored cell rectangle that contains the click, then the first
            // displayed entry rectangle in that cell. It stores both as the selection, repaints
            // and raises ItenSelected.
            CalendarSelectedItem itm = new CalendarSelectedItem();

            // セルの場所を見る
            m_selected_cel = -1;

            for (int i = 0; i < 42; i++) {
                if (m_cel_rct[i].Contains(e.Location)) {
                    m_selected_cel = i;
                    itm.cel = i;
                    break;
                }
            }

            if (itm.cel == -1) {
                this.Refresh();
                // Listeners are notified even when no cell was hit.
                if (ItenSelected != null) {
                    ItenSelected(this, itm);
                }
                return;
            }

            // day is set only for cells inside the month. Padding cells before the 1st or after
            // the last day leave it unset.
            if (itm.cel >= m_dow && itm.cel < m_days + m_dow) {
                itm.day = itm.cel - m_dow + 1;
            }

            m_selected_idx = -1;

            // Only the entries Paint managed to fit are tested.
            for (int i = 0; i < m_itm_disp_num[itm.cel]; i++) {
                if (m_itm_rct[itm.cel,i].Contains(e.Location)) {
                    m_selected_idx = i;
                    itm.key = m_itm[itm.cel, i].m_key;
                    itm.idx = i;
                    break;
                }
            }

            this.Refresh();
            if (ItenSelected != null) {
                ItenSelected(this, itm);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container, if there is one, before the base control is
            // disposed.
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "Calendar";
            this.Size = new System.Drawing.Size(189, 210);
            this.SizeChanged += new System.EventHandler(this.PeldevexCalendar_SizeChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PeldevexCalendar_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PeldevexCalendar_MouseDown);
            this.ResumeLayout(false);
        }
    }
}
