/*
 * Shows a grid of month calendars in a WinForms control where every day is a checkbox, and reads
 * all-day events from an iCalendar feed to pre-check days. CheckBoxCalendar keeps allData, the
 * checked days keyed by an 8-digit yyyymmdd integer, apart from calendarList, the month bodies on
 * screen. SetYearMonth rebuilds the bodies and RefreshViewState copies allData into them, while a
 * mouse press toggles a day and updates allData to match. CheckBoxCalendarBody lays out, hit-tests
 * and paints one month, and iCalendar turns an .ics stream into CalendarDayBox values for Add or
 * AddRange.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace SynoTec
{
    /// <summary>
    /// CheckBox型のカレンダーコントロールです。
    /// </summary>
    public partial class CheckBoxCalendar : UserControl
    {
        #region メンバー変数

        // デザインモードで表示するカレンダー数
        private Size calendarDimensions = new Size(2, 2);
        // カレンダーサイズ
        private Size calendarSize = new Size(161, 163);
        // カレンダー間のスペース
        private int calendarSpace = 6;

        // ドラッグ選択を描画するための矩形
        private Rectangle selection;
        // カレンダーへ追加されているすべてのデータ
        private Dictionary<int, CalendarDayBox> allData;
        // 表示中のデータ
        private List<CheckBoxCalendarBody> calendarList;
        // ドラッグ時の項目
        private CheckBoxCalendarItem moveTarget;

        // カレンダーの開始年
        private int startYear = 0;
        // カレンダーの開始月
        private int startMonth = 0;

        #endregion

        #region プロパティ

        /// <summary>
        /// 横方向および縦方向に表示する月の数を取得/設定します。
        /// </summary>
        [Category("カレンダー"), Description("横方向および縦方向に表示する月の数です。"), DefaultValue(typeof(Size), "2, 2")]
        public Size CalendarDimensions
        {
            set
            {
                this.calendarDimensions = value;

                // At runtime the new value is only stored; the visible months are rebuilt from it
                // at the next AdjustSize or SetYearMonth call, such as in OnLoad or when paging.
                // In the designer the view is rebuilt at once so the change shows immediately.
                if (this.DesignMode)
                {
                    this.AdjustSize();
                }
            }
            get
            {
                return this.calendarDimensions;
            }
        }

        /// <summary>
        /// カレンダーのサイズを取得/設定します。
        /// </summary>
        [Category("カレンダー"), Description("カレンダーのサイズです。"), DefaultValue(typeof(Size), "161, 163")]
        public Size CalendarSize
        {
            set
            {
                this.calendarSize = value;

                // As with CalendarDimensions, outside the designer the new size applies only when
                // the months are next rebuilt; CalculateHitBox on resize keeps using the size each
                // body was created with.
                if (this.DesignMode)
                {
                    this.AdjustSize();
                }
            }
            get
            {
                return this.calendarSize;
            }
        }

        /// <summary>
        /// カレンダー間のスペースを取得/設定します。
        /// </summary>
        [Category("カレンダー"), Description("カレンダー間のスペースを指定します。"), DefaultValue(6)]
        public int CalendarSpace
        {
            set
            {
                this.calendarSpace = value;

                // The spacing enters both the body positions in SetYearMonth and the total size
                // from GetMinReqRect, so outside the designer it takes effect only on the next
                // rebuild.
                if (this.DesignMode)
                {
                    this.AdjustSize();
                }
            }
            get
            {
                return this.calendarSpace;
            }
        }

        /// <summary>
        /// デフォルトサイズを取得します。
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                // With the defaults of 2 by 2 months of 161 by 163 pixels and 6 pixels of spacing
                // this gives 161*2+6 = 328 wide and 163*2+6 = 332 high.
                return this.GetMinReqRect();
            }
        }

        /// <summary>
        /// カレンダーの開始年を取得/設定します。1976年以下または9999年以上を指定した場合はシステムの年数を設定します。
        /// </summary>
        [Category("カレンダー"), Description("カレンダーの開始年を指定します。"), DefaultValue(0)]
        public int StartYear
        {
            set
            {
                // Values outside the range are stored as 0, which AdjustSize, SetViewPrev and
                // SetViewNext read as the current year when they build the view.
                if (value >= 1977 && value <= 9998)
                {
                    this.startYear = value;
                }
                else
                {
                    this.startYear = 0;
                }

                if (this.DesignMode)
                {
                    this.AdjustSize();
                }
            }
            get
            {
                return this.startYear;
            }
        }

        /// <summary>
        /// カレンダーの開始月を取得/設定します。0以下または13以上を指定した場合はシステムの月数を設定します。
        /// </summary>
        [Category("カレンダー"), Description("カレンダーの開始月を指定します。"), DefaultValue(0)]
        public int StartMonth
        {
            set
            {
                // As with StartYear, 0 is the sentinel for the current month and is resolved only
                // when the view is built.
                if (value >= 1 && value <= 12)
                {
                    this.startMonth = value;
                }
                else
                {
                    this.startMonth = 0;
                }

                if (this.DesignMode)
                {
                    this.AdjustSize();
                }
            }
            get
            {
                return this.startMonth;
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// カレンダーの日付上でマウスボタンが押されたときに発生します。
        /// </summary>
        [Category("カレンダー"), Description("カレンダーの日付上でマウスボタンが押されたときに発生します。")]
        public event EventHandler<CheckBoxCalendarItemMouseDownEventArgs> CheckBoxCalendarItemMouseDown;

        #endregion

        #region 公開メソッド

        /// <summary>
        /// CheckBoxCalendarクラスの新しいインスタンスを生成します。
        /// </summary>
        public CheckBoxCalendar()
        {
            this.InitializeComponent();

            // OnResize returns early while calendarList is still null, which is its state before
            // this line runs.
            this.allData = new Dictionary<int, CalendarDayBox>();
            this.calendarList = new List<CheckBoxCalendarBody>();
        }

        /// <summary>
        /// CheckBoxCalendarクラスの新しいインスタンスを生成します。
        /// </summary>
        /// <param name="year">開始年を指定します。</param>
        /// <param name="month">開始月を指定します。</param>
        public CheckBoxCalendar(int year, int month) : this()
        {
            // Assigned straight to the fields, so the range filtering of the StartYear and
            // StartMonth setters is not applied here; 0 still means the current year or month.
            this.startYear = year;
            this.startMonth = month;
        }

        /// <summary>
        /// 左にカレンダーを表示します。
        /// </summary>
        public void SetViewPrev()
        {
            DateTime today = DateTime.Today;
            // The 0 sentinel is resolved to today and stored, so after the first page turn the
            // start year and month are explicit values.
            this.startYear = (this.startYear == 0 ? today.Year : this.startYear);
            this.startMonth = (this.startMonth == 0 ? today.Month : this.startMonth);

            // Paging moves by a whole screen, so with 2 by 2 months each step shifts the first
            // month by 4.
            int usedCalendars = this.calendarDimensions.Height * this.calendarDimensions.Width;

            // Example: starting at month 3 with 4 months shown, 3 - 4 is below 1, so the year
            // drops by one and the month becomes 12 + 3 - 4 = 11, showing months 11, 12, 1 and 2.
            if (this.startMonth - usedCalendars < 1)
            {
                this.startYear--;
                this.startMonth = 12 + this.startMonth - usedCalendars;
            }
            else
            {
                this.startMonth -= usedCalendars;
            }

            this.SetYearMonth(this.startYear, this.startMonth);
        }

        /// <summary>
        /// 右にカレンダーを表示します。
        /// </summary>
        public void SetViewNext()
        {
            DateTime today = DateTime.Today;
            this.startYear = (this.startYear == 0 ? today.Year : this.startYear);
            this.startMonth = (this.startMonth == 0 ? today.Month : this.startMonth);

            int usedCalendars = this.calendarDimensions.Height * this.calendarDimensions.Width;

            // Example: starting at month 11 with 4 months shown, 11 + 4 = 15 exceeds 12, so the
            // year rises by one and the month becomes 11 + 4 - 12 = 3.
            if (this.startMonth + usedCalendars > 12)
            {
                this.startYear++;
                this.startMonth = this.startMonth + usedCalendars - 12;
            }
            else
            {
                this.startMonth += usedCalendars;
            }

            SetYearMonth(this.startYear, this.startMonth);
        }

        /// <summary>
        /// 年月を指定してカレンダーを指定します。
        /// </summary>
        /// <param name="year">年を指定します。</param>
        /// <param name="month">月を指定します。</param>
        public void SetYearMonth(int year, int month)
        {
            // Every rebuild creates fresh bodies whose days all start unchecked; the check marks
            // come back only through RefreshViewState below.
            calendarList.Clear();
            for (int row = 0; row < calendarDimensions.Height; row++)
            {
                for (int col = 0; col < calendarDimensions.Width; col++)
                {
                    // Months run left to right then top to bottom; starting at month 11 of year Y
                    // on a 2 by 2 grid gives 11 and 12 of Y on the first row, then this rollover
                    // gives 1 and 2 of Y+1 on the second.
                    if (month > 12)
                    {
                        year++;
                        month = 1;
                    }

                    // Each slot is one calendar plus one gap further on, so with the default sizes
                    // column 1 starts at x = 161 + 6 = 167 and row 1 at y = 163 + 6 = 169.
                    int x = calendarSize.Width * col + col * calendarSpace;
                    int y = calendarSize.Height * row + row * calendarSpace;

                    // The post-increment passes the current month to the body and then advances
                    // it, which is why the rollover check sits at the top of the loop.
                    calendarList.Add(new CheckBoxCalendarBody(new Point(x, y), calendarSize, this.Font, year, month++));
                }
            }
            // Re-applies every stored day so check marks survive paging; it must run after all
            // bodies exist because it only reaches bodies already in calendarList.
            this.RefreshViewState();

            // Fits the control exactly to the grid; a size change raises OnResize, which
            // recomputes every body's hit boxes, and Invalidate repaints whether or not the size
            // changed.
            this.Size = GetMinReqRect();
            this.Invalidate();
        }

        /// <summary>
        /// データを追加します。
        /// </summary>
        /// <param name="item">追加するデータを指定します。</param>
        public void Add(CalendarDayBox item)
        {
            // Keyed by ymd, so adding a day that is already stored replaces its summary. Days
            // outside the visible months stay only in allData until they are paged into view.
            allData[item.ymd] = item;
            this.RefreshViewState();
            this.Invalidate();
        }

        /// <summary>
        /// データを追加します。
        /// </summary>
        /// <param name="items">追加するデータを指定します。</param>
        public void AddRange(CalendarDayBox[] items)
        {
            // Duplicate ymd values in the array collapse to the last one; the view is refreshed
            // once after all entries are stored rather than per item.
            foreach (var item in items)
            {
                allData[item.ymd] = item;
            }
            this.RefreshViewState();
            this.Invalidate();
        }

        /// <summary>
        /// カレンダーに設定されているデータを返します。
        /// </summary>
        /// <returns>設定されているデータを返します。</returns>
        public CalendarDayBox[] GetViewData()
        {
            // Reads check state from the visible bodies rather than from allData, so only checked
            // days in the months on screen are returned. Because ymd grows with the date, the
            // sorted dictionary yields them in date order across all bodies.
            SortedDictionary<int, CalendarDayBox> hanger = new SortedDictionary<int, CalendarDayBox>();
            foreach (var body in this.calendarList)
            {
                foreach (var item in body.Items)
                {
                    if (item.Clicked)
                    {
                        hanger[item.Ymd] = new CalendarDayBox { ymd = item.Ymd, summary = item.Text };
                    }
                }
            }
            return hanger.Values.ToArray();
        }

        /// <summary>
        /// カレンダーに保存されているすべてのデータを返します。
        /// </summary>
        /// <returns>設定されているデータを返します。</returns>
        public CalendarDayBox[] GetAllData()
        {
            // Unlike GetViewData this includes stored days outside the visible months, and the
            // order follows the dictionary rather than the date.
            return allData.Values.ToArray();
        }

        #endregion

        #region プライベートメソッド

        /// <summary>
        /// Example for 3 by 1 months with the default sizes: width 3*161 + 2*6 = 495, height 1*163
        /// + 0*6 = 163.
        /// </summary>
        private Size GetMinReqRect()
        {
            // collection.Width = col * item.Width + (col - 1) * space 
            // collection.Height = row * item.Height + (row - 1) * space
            int width = this.calendarDimensions.Width - 1;
            int x = this.calendarSize.Width * this.calendarDimensions.Width + width * this.calendarSpace;

            int height = this.calendarDimensions.Height - 1;
            int y = this.calendarSize.Height * this.calendarDimensions.Height + height * this.calendarSpace;

            return new Size(x, y);
        }

        /// <summary>
        /// Resolves the 0 sentinels for this build only and leaves the fields at 0, unlike
        /// SetViewPrev and SetViewNext, which store the resolved values.
        /// </summary>
        private void AdjustSize()
        {
            DateTime now = DateTime.Today;
            int initYear = (this.startYear == 0 ? now.Year : this.startYear);
            int initMonth = (this.startMonth == 0 ? now.Month : this.startMonth);
            this.SetYearMonth(initYear, initMonth);
        }

        /// <summary>
        /// Offers every stored day to every visible body, and each body ignores dates outside its
        /// own month. This only ever sets days to checked; unchecking happens in OnMouseDown.
        /// </summary>
        private void RefreshViewState()
        {
            foreach (var item in allData)
            {
                foreach (var node in calendarList)
                {
                    node.Add(item.Value.ymd, item.Value.summary);
                }
            }
        }

        /// <summary>
        /// The stroke is centred on the path, so shifting by half the pen width and shrinking by
        /// the full width keeps the outline inside rect; with penWidth 2 it starts 1 pixel in and
        /// is 2 pixels smaller.
        /// </summary>
        private void DrawRectangle(Graphics g, Rectangle rect, float penWidth)
        {
            using (Pen mask = new Pen(SystemColors.ControlDark, penWidth))
            {
                float space = mask.Width / 2;
                g.DrawRectangle(mask, rect.X + space, rect.Y + space, rect.Width - penWidth, rect.Height - penWidth);
            }
        }

        #endregion

        #region イベントハンドル

        /// <summary>
        /// CheckBoxCalendarItemMouseDownイベントを発生させます。
        /// </summary>
        /// <param name="e">イベントに必要なデータ。</param>
        protected virtual void OnCheckBoxCalendarItemMouseDown(CheckBoxCalendarItemMouseDownEventArgs e)
        {
            if (CheckBoxCalendarItemMouseDown != null)
            {
                CheckBoxCalendarItemMouseDown(this, e);
            }
        }

        /// <summary>
        /// Loadイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param> 
        protected override void OnLoad(EventArgs e)
        {
            // The base sizes are tuned for auto-scale dimensions of 6 by 12; any other current
            // dimensions scale them proportionally before the first layout.
            int changeWidth = 6;        // 認識している幅
            int changeHieght = 12;      // 認識している高さ

            // 幅算出
            if (this.CurrentAutoScaleDimensions.Width != changeWidth
             || this.CurrentAutoScaleDimensions.Height != changeHieght)
            {
                // Width and spacing scale by the horizontal ratio and height by the vertical one,
                // truncated to whole pixels; with 7 by 14, spacing becomes 6*7/6 = 7, width
                // 161*7/6 = 187 and height 163*14/12 = 190.
                this.calendarSpace = (int)((this.calendarSpace * this.CurrentAutoScaleDimensions.Width / changeWidth));
                this.calendarSize.Width = (int)((this.calendarSize.Width * this.CurrentAutoScaleDimensions.Width / changeWidth));
                this.calendarSize.Height = (int)((this.calendarSize.Height * this.CurrentAutoScaleDimensions.Height / changeHieght));
            }

            // The calendars are built before base.OnLoad raises Load, so Load handlers already
            // find the visible months when they call Add or AddRange.
            this.AdjustSize();
            base.OnLoad(e);
        }

        /// <summary>
        /// Resizeイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param> 
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            if (this.calendarList == null)
            {
                return;
            }

            // Recomputes each body's cells from the location and size it was created with.
            foreach (var node in this.calendarList)
            {
                node.CalculateHitBox();
            }
            this.Invalidate();
        }

        /// <summary>
        /// MouseDownイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            bool selected = false;

            if (e.Button == MouseButtons.Left)
            {
                // A left press starts a zero-size selection rectangle at the pointer; OnMouseMove
                // stretches it while the button is held and OnPaint draws it.
                this.selection = new Rectangle(e.X, e.Y, 0, 0);
                selected = true;
            }

            CheckBoxCalendarItem item = null;
            // The first body with a day under the pointer wins; blank cells, title strips and the
            // gaps between calendars give null.
            foreach (var node in this.calendarList)
            {
                item = node.GetItem(e.Location);
                if (item != null)
                {
                    break;
                }
            }

            if (item != null)
            {
                // The toggle runs for any mouse button, not only the left one. Checking stores the
                // day with its current text in allData and unchecking removes it, so allData
                // mirrors the check marks of the visible days.
                if (!item.Clicked)
                {
                    item.Clicked = true;
                    item.State = CheckBoxState.CheckedPressed;
                    allData[item.Ymd] = new CalendarDayBox { ymd = item.Ymd, summary = item.Text };
                }
                else
                {
                    item.Clicked = false;
                    item.State = CheckBoxState.UncheckedPressed;
                    allData.Remove(item.Ymd);
                }
                // Raised after Clicked and allData have been updated, so handlers see the item's
                // new state.
                this.OnCheckBoxCalendarItemMouseDown(new CheckBoxCalendarItemMouseDownEventArgs(item));
                selected = true;
            }

            if (selected)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// Moveイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            bool changeState = false;

            if (e.Button == MouseButtons.Left)
            {
                // Width and height are measured from the press point and turn negative when the
                // pointer moves above or left of it.
                this.selection = new Rectangle(selection.Left, selection.Top, e.X - selection.Left, e.Y - selection.Top);
                changeState = true;
            }

            CheckBoxCalendarItem item = null;
            foreach (var node in this.calendarList)
            {
                item = node.GetItem(e.Location);
                if (item != null)
                {
                    break;
                }
            }

            // Only when the pointer moves onto a different day, or off every day, does the
            // previous day return to its normal look and the new one turn hot, so a day drawn as
            // pressed keeps that look while the pointer stays on it.
            if (moveTarget != item)
            {
                if (moveTarget != null)
                {
                    if (moveTarget.Clicked)
                    {
                        moveTarget.State = CheckBoxState.CheckedNormal;
                    }
                    else
                    {
                        moveTarget.State = CheckBoxState.UncheckedNormal;
                    }
                    changeState = true;
                }
                if (item != null)
                {
                    if (item.Clicked)
                    {
                        item.State = CheckBoxState.CheckedHot;
                    }
                    else
                    {
                        item.State = CheckBoxState.UncheckedHot;
                    }
                    changeState = true;
                }
            }
            // Remembered so the next move or MouseLeave can restore this day's normal look.
            moveTarget = item;

            if (changeState)
            {
                this.Invalidate();
            }
        }

        /// <summary>
        /// MouseLeaveイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);

            // Without this reset a day would stay drawn as hot or pressed after the pointer leaves
            // the control.
            if (moveTarget != null)
            {
                if (moveTarget.Clicked)
                {
                    moveTarget.State = CheckBoxState.CheckedNormal;
                }
                else
                {
                    moveTarget.State = CheckBoxState.UncheckedNormal;
                }

                this.Invalidate();
            }
            moveTarget = null;
        }

        /// <summary>
        /// Paintイベントを発生させる
        /// </summary>
        /// <param name="e">イベントデータを格納しているEventArgs</param>        
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            foreach (var calendar in this.calendarList)
            {
                // Each body paints its own title, days and grid lines at its stored location.
                calendar.Pait(g);
            }

            using (Pen pen = new Pen(Color.Gray, 1.0f) { DashStyle = DashStyle.Solid })
            {
                // Drawn last so the selection outline lies on top of the calendars; before any
                // left press the rectangle is empty.
                g.DrawRectangle(pen, selection);
            }
        }
        #endregion
    }

    /// <summary>
    /// CheckBoxCalendarItemMouseDownイベントのデータを格納するクラスです。
    /// </summary>
    public class CheckBoxCalendarItemMouseDownEventArgs : EventArgs
    {
        /// <summary>
        /// クリックされたデータを返します。
        /// </summary>
        public CheckBoxCalendarItem CheckBoxCalendarItem;

        /// <summary>
        /// CheckBoxCalendarItemMouseDownEventArgsクラスの新しいインスタンスを生成します。
        /// </summary>
        /// <param name="calendarItem">クリックされたアイテムを指定します</param>
        public CheckBoxCalendarItemMouseDownEventArgs(CheckBoxCalendarItem calendarItem)
        {
            this.CheckBoxCalendarItem = calendarItem;
        }
    }

    /// <summary>
    /// 指定した月のカレンダーを描画するクラスです。
    /// </summary>
    public class CheckBoxCalendarBody
    {
        /// <summary>
        /// One column per weekday, Sunday first, matching DayOfWeek so that a day's column equals
        /// its weekday number.
        /// </summary>
        private const int MAX_COLUMNS = 7;                      // 列数

        private int year = 0;                                   // 年
        private int month = 0;                                  // 月
        private int daysInMonth = 0;                            // 月の日数
        private int dayOfWeek = 0;                              // 年月初めの曜日 (日:0 月:1 火:2 水:3 木:4 金:5 土:6)
        /// <summary>
        /// Number of week rows the month needs, computed in InitializeMonthData.
        /// </summary>
        private int totalWeeks = 0;                             // 描画する週数

        private int titleHeight = 0;                            // タイトル年月の高さ
        private Font font;                                      // 描画フォント
        private Point location;                                 // 描画する左上の座標
        private Size calendarSize;                              // カレンダーの全体サイズ
        /// <summary>
        /// Holds totalWeeks * 7 cells in row-major order, including the blank cells before the
        /// first day and after the last.
        /// </summary>
        private RectangleF[] cells = null;                      // 描画する範囲
        private CheckBoxCalendarItem[] items = null;            // 日付毎のアイテム

        /// <summary>
        /// 年を取得します。
        /// </summary>
        public int Year
        {
            get
            {
                return this.year;
            }
        }

        /// <summary>
        /// 月を取得します。
        /// </summary>
        public int Month
        {
            get
            {
                return this.month;
            }
        }

        /// <summary>
        /// このカレンダーで保持しているデータを取得します。
        /// </summary>
        public CheckBoxCalendarItem[] Items
        {
            get
            {
                return this.items;
            }
        }

        /// <summary>
        /// CheckBoxCalendarBodyクラスの新しいインスタンスを生成します。
        /// </summary>
        /// <param name="point">描画する左上座標を指定します。</param>
        /// <param name="size">描画するカレンダーのサイズを指定します。</param>
        /// <param name="font">描画フォントを指定します。</param>
        /// <param name="year">描画する年を指定します。</param>
        /// <param name="month">描画する月を指定します。</param>
        public CheckBoxCalendarBody(Point point, Size size, Font font, int year, int month)
        {
            this.location = point;
            this.calendarSize = size;
            this.font = font;

            this.year = year;
            this.month = month;
            this.InitializeMonthData(year, month);
        }

        /// <summary>
        /// 指定した年月のデータを初期化します。
        /// </summary>
        /// <param name="year">年を指定します。</param>
        /// <param name="month">月を指定します。</param>
        private void InitializeMonthData(int year, int month)
        {
            this.daysInMonth = DateTime.DaysInMonth(year, month);
            DateTime firstDay = new DateTime(year, month, 1);
            this.dayOfWeek = (int)firstDay.DayOfWeek;
            // Ceiling of (leading blanks + days) / 7: a 31-day month starting on Saturday (6)
            // needs (31 + 6 + 6) / 7 = 6 rows, and a 28-day month starting on Sunday (0) needs (28
            // + 0 + 6) / 7 = 4.
            this.totalWeeks = (this.daysInMonth + this.dayOfWeek + 6) / 7;

            this.cells = new RectangleF[this.totalWeeks * MAX_COLUMNS];
            // One item per day, with day n at index n - 1.
            this.items = new CheckBoxCalendarItem[this.daysInMonth];
            for (int day = 0; day < this.daysInMonth; day++)
            {
                this.items[day] = new CheckBoxCalendarItem(year, month, day + 1);
            }

            // titleHeight must be set before CalculateHitBox, which subtracts it from the height
            // left for the week rows.
            this.titleHeight = this.font.Height + 4;
            this.CalculateHitBox();
        }

        /// <summary>
        /// 対象の範囲を再計算します。
        /// </summary>
        public void CalculateHitBox()
        {
            // With the default width of 161 each column is 23 pixels; with a height of 163, a
            // 16-pixel title and 6 rows each row is (163 - 16) / 6 = 24.5 pixels, kept as float so
            // the rows fill the area exactly.
            float width = this.calendarSize.Width / (float)MAX_COLUMNS;
            float height = (this.calendarSize.Height - titleHeight) / (float)this.totalWeeks;

            for (int row = 0; row < totalWeeks; row++)
            {
                for (int col = 0; col < MAX_COLUMNS; col++)
                {
                    // Cells are offset by the body's location and start below the title strip, so
                    // points in the title hit no cell.
                    cells[MAX_COLUMNS * row + col] = new RectangleF(width * col + location.X, height * row + location.Y + titleHeight, width, height);
                }
            }
        }

        /// <summary>
        /// 指定した日付にデータを追加します。
        /// </summary>
        /// <param name="ymd">追加する年月日を8桁数値で指定します。</param>
        /// <param name="text">追加するテキストを指定します。</param>
        public void Add(int ymd, string text)
        {
            // Splits the yyyymmdd integer: dividing by 10000 leaves yyyy, dividing by 100 leaves
            // yyyymm from which yyyy * 100 is removed to get mm, and the remainder by 100 is dd.
            int y = ymd / 10000,
                m = (ymd / 100) - y * 100,
                d = ymd % 100;

            // Dates of other months are ignored, which lets RefreshViewState offer every stored
            // day to every body.
            if (y != year || m != month || d > daysInMonth)
            {
                return;
            }

            CheckBoxCalendarItem item = items[d - 1];
            // Replaces the day's text and shows it checked in its normal look rather than hot or
            // pressed.
            item.Text = text;
            item.Clicked = true;
            item.State = CheckBoxState.CheckedNormal;
        }

        /// <summary>
        /// 指定した座標の番号を取得します。
        /// </summary>
        /// <param name="point">座標を指定します。</param>
        /// <returns>指定した座標の場所を返します。</returns>
        public int IndexOfCell(Point point)
        {
            // Linear scan over all cells; returns -1 for points outside every cell.
            for (int i = 0; i < this.cells.Length; i++)
            {
                if (cells[i].Contains(point))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 指定した座標のデータの番号を取得します。
        /// </summary>
        /// <param name="point">座標を指定します。</param>
        /// <returns>指定した座標の場所を返します。</returns>
        public int IndexOfItem(Point point)
        {
            int index = IndexOfCell(point);
            // Turns a cell index into a day index by removing the leading blanks: if the month
            // starts on Wednesday (3), cell 3 is day index 0, while cells 0 to 2 and cells after
            // the last day give -1.
            if (index >= dayOfWeek && index < dayOfWeek + daysInMonth)
            {
                return index - dayOfWeek;
            }
            return -1;
        }

        /// <summary>
        /// 指定した座標のデータを取得します。
        /// </summary>
        /// <param name="point">座標を指定します。</param>
        /// <returns>データを返します。</returns>
        public CheckBoxCalendarItem GetItem(Point point)
        {
            int index = IndexOfItem(point);
            if (index != -1)
            {
                return items[index];
            }
            return null;
        }

        /// <summary>
        /// カレンダーを描画します。
        /// </summary>
        /// <param name="g">カレンダーを描画するGraphicsオブジェクト</param>
        public void Pait(Graphics g)
        {
            // Text is centred in both directions, and WordEllipsis shortens text that does not fit
            // with an ellipsis.
            TextFormatFlags flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordEllipsis;

            // タイトル描画
            string text = String.Format("{0} 年 {1} 月", year, month);

            Rectangle titleRect = new Rectangle(location.X, location.Y, calendarSize.Width, titleHeight);
            TextRenderer.DrawText(g, text, this.font, titleRect, Color.Black, flags);

            float x, y;

            for (int row = 0; row < totalWeeks; row++)
            {
                for (int col = 0; col < MAX_COLUMNS; col++)
                {
                    int next = row * 7 + col;

                    // 日付描画
                    if (next >= dayOfWeek && next < dayOfWeek + daysInMonth)
                    {
                        // Rounded to whole pixels because the fill, the text rectangle and the
                        // checkbox point below all take integer coordinates.
                        Rectangle day = Rectangle.Round(cells[next]);
                        int through = next - dayOfWeek;

                        // 日付の背景
                        if (items[through].State == CheckBoxState.CheckedNormal)
                        {
                            // The shaded background appears only in the CheckedNormal state, so a
                            // checked day that is hot or just pressed is drawn without it.
                            g.FillRectangle(System.Drawing.Brushes.WhiteSmoke, day);
                        }

                        text = items[through].Day.ToString();
                        // The day number goes in a strip at the top of the cell as tall as the
                        // month title.
                        Rectangle titleRectangle = new Rectangle(day.X, day.Y, day.Width, titleHeight);
                        // The column is the weekday because the grid starts on Sunday: 0 is Sunday
                        // and 6 is Saturday.
                        int week = next % 7;
                        if (week == 6)
                        {
                            // 土曜日は青色
                            TextRenderer.DrawText(g, text, this.font, titleRectangle, Color.Blue, flags);
                        }
                        else if (week == 0)
                        {
                            // 日曜日は赤色
                            TextRenderer.DrawText(g, text, this.font, titleRectangle, Color.Red, flags);
                        }
                        else
                        {
                            // 平日は黒色
                            TextRenderer.DrawText(g, text, this.font, titleRectangle, Color.Black, flags);
                        }

                        // チェックボックス描画
                        Point checkPoint = new Point(day.X + (day.Width - 13) / 2, day.Y + (day.Height - 16 + titleHeight) / 2);
                        // The glyph is placed using a 13-pixel width and a 16-pixel height:
                        // centred across the cell, and centred in the part of the cell below the
                        // day number, since (height + titleHeight - 16) / 2 is that part's
                        // midpoint minus half of 16.
                        CheckBoxRenderer.DrawCheckBox(g, checkPoint, items[through].State);
                    }

                }
            }

            // 行線描画
            for (int row = 0; row < totalWeeks; row++)
            {
                // One line at the top of each week row, the first directly under the title; no
                // line is drawn along the bottom edge.
                y = titleHeight + (cells[0].Height * row) + location.Y;
                g.DrawLine(Pens.Silver, location.X, y, calendarSize.Width + location.X, y);
            }

            // 列線作成
            for (int col = 1; col < MAX_COLUMNS; col++)
            {
                // Only the six inner column borders are drawn, running from below the title to the
                // bottom of the calendar.
                x = (cells[0].Width * col) + location.X;
                g.DrawLine(Pens.Silver, x, titleHeight + location.Y, x, calendarSize.Height + location.Y);
            }
        }
    }

    /// <summary>
    /// カレンダー上の日付アイテムのデータを持つクラスです。
    /// </summary>
    public class CheckBoxCalendarItem
    {
        /// <summary>
        /// チェック状態を返します。
        /// </summary>
        public bool Clicked { get; internal set; }

        /// <summary>
        /// テキスト情報を返します。
        /// </summary>
        public string Text { get; internal set; }

        /// <summary>
        /// カレンダー上で描画する状態を取得します。
        /// </summary>
        internal CheckBoxState State;

        /// <summary>
        /// 年月日を8桁数値で返します。
        /// 2012年12月28日の時は 20121228 が入っています。
        /// </summary>
        public int Ymd { get; internal set; }

        /// <summary>
        /// 年を返します。
        /// </summary>
        public int Year
        {
            get
            {
                // Year, Month and Day all decode the yyyymmdd value held in Ymd.
                return this.Ymd / 10000;
            }
        }

        /// <summary>
        /// 月を返します。
        /// </summary>
        public int Month
        {
            get
            {
                return (this.Ymd / 100) - this.Year * 100;
            }
        }

        /// <summary>
        /// 日を返します。
        /// </summary>
        public int Day
        {
            get
            {
                return this.Ymd % 100;
            }
        }

        /// <summary>
        /// ItemクラスのCalendarItemを新しいインスタンスを生成します。
        /// </summary>
        /// <param name="y">年を指定します。</param>
        /// <param name="m">月を指定します。</param>
        /// <param name="d">日を指定します。</param>
        public CheckBoxCalendarItem(int y, int m, int d)
        {
            this.Text = "";
            // Encoded as y * 10000 + m * 100 + d, so comparing two Ymd values compares their
            // dates, which GetViewData relies on for its order.
            this.Ymd = y * 10000 + m * 100 + d;
            this.Clicked = false;
            this.State = CheckBoxState.UncheckedNormal;
        }
    }

    /// <summary>
    /// iCalendar形式クラス
    /// </summary>
    internal class iCalendar
    {
        /// <summary>
        /// 状態
        /// </summary>
        enum State
        {
            /// <summary>
            /// Parse pushes only VCALENDAR and VEVENT; BEGIN and END lines of other components are
            /// stored as ordinary BEGIN and END properties of the enclosing component.
            /// </summary>
            VCALENDAR,
            VEVENT,
            VTODO,
            VJOURNAL,
            VFREEBUSY,
            VALARM,
            VTIMEZONE,
            STANDARD,
            DAYLIGHT,
        }

        /// <summary>
        /// コンポーネント定数
        /// </summary>
        private class Components
        {
            /// <summary>
            /// Compared against whole lines with ==, so a marker line must match exactly, with no
            /// trailing characters.
            /// </summary>
            public const string BEGIN_VCALENDAR = "BEGIN:VCALENDAR";
            public const string BEGIN_VEVENT = "BEGIN:VEVENT";
            public const string BEGIN_VTODO = "BEGIN:VTODO";
            public const string BEGIN_VJOURNAL = "BEGIN:VJOURNAL";
            public const string BEGIN_VFREEBUSY = "BEGIN:VFREEBUSY";
            public const string BEGIN_VALARM = "BEGIN:VALARM";
            public const string BEGIN_VTIMEZONE = "BEGIN:VTIMEZONE";
            public const string BEGIN_STANDARD = "BEGIN:STANDARD";
            public const string BEGIN_DAYLIGHT = "BEGIN:DAYLIGHT";

            public const string END_VCALENDAR = "END:VCALENDAR";
            public const string END_VEVENT = "END:VEVENT";
            public const string END_VTODO = "END:VTODO";
            public const string END_VJOURNAL = "END:VJOURNAL";
            public const string END_VFREEBUSY = "END:VFREEBUSY";
            public const string END_VALARM = "END:VALARM";
            public const string END_VTIMEZONE = "END:VTIMEZONE";
            public const string END_STANDARD = "END:STANDARD";
            public const string END_DAYLIGHT = "END:DAYLIGHT";
        }

        #region メンバー変数

        // 状態
        private Stack<State> stateStack = null;

        // 一時保存変数
        private string lastKeyword = null;

        // カレンダー情報
        private Dictionary<string, string> vCalendar;
        // イベント情報
        private List<Dictionary<string, string>> vEvents;

        #endregion

        #region プロパティ
        /// <summary>
        /// Returns the live list: one dictionary per VEVENT, keyed by the text before the first
        /// colon, so parameters stay part of the key, as in DTSTART;VALUE=DATE.
        /// </summary>
        public List<Dictionary<string, string>> CalendarEvents
        {
            get { return this.vEvents; }
        }

        #endregion

        #region コンストラクタ

        /// <summary>
        /// iCalendarクラスの新しいインスタンスを生成します。
        /// </summary>
        public iCalendar()
        {
            this.stateStack = new Stack<State>();

            this.vCalendar = new Dictionary<string, string>();
            this.vEvents = new List<Dictionary<string, string>>();
        }

        /// <summary>
        /// iCalendarクラスの新しいインスタンスを生成します。
        /// </summary>
        /// <param name="url">iCalendar形式（*.ics）のURLを指定します。</param>
        public iCalendar(string url) : this()
        {
            // The bool from Parse is discarded, and request and stream errors propagate out of
            // this constructor.
            this.Parse(url);
        }
        #endregion

        #region メソッド
        public CalendarDayBox[] GetEvents()
        {
            List<CalendarDayBox> hanger = new List<CalendarDayBox>();
            foreach (var item in this.vEvents)
            {
                // Only events whose start carries exactly the VALUE=DATE parameter and that have a
                // SUMMARY are kept; starts written with a time or another parameter are skipped.
                if (item.ContainsKey("DTSTART;VALUE=DATE") && item.ContainsKey("SUMMARY"))
                {
                    int ymd;
                    // An iCalendar DATE value is yyyymmdd, the same encoding as ymd; if it fails
                    // to parse, TryParse leaves ymd at 0 and the event is still added.
                    int.TryParse(item["DTSTART;VALUE=DATE"], out ymd);
                    hanger.Add(new CalendarDayBox { ymd = ymd, summary = item["SUMMARY"] });
                }
            }
            return hanger.ToArray();
        }

        /// <summary>
        /// 指定したURLのiCalendar（*.ics）を解析します。
        /// </summary>
        /// <param name="url">URLを指定します。</param>
        /// <returns>解析成功時はTrueを返します。</returns>
        public bool Parse(string url)
        {
            bool closed = false, isMulti = false;

            // WebRequest.Create chooses the handler from the URI scheme; request and read errors
            // are not caught here.
            WebRequest wr = WebRequest.Create(url);
            using (var wrs = wr.GetResponse())
            using (var stream = wrs.GetResponseStream())
            using (StreamReader sr = new StreamReader(stream))
            {
                string s = sr.ReadLine();
                // The very first line must be exactly BEGIN:VCALENDAR, otherwise parsing stops
                // with false.
                if (s == null || s != Components.BEGIN_VCALENDAR)
                {
                    return false;
                }

                StringBuilder buffer = new StringBuilder();
                // Resets the parser state, but vCalendar and vEvents keep earlier results, so a
                // second Parse on the same instance appends to them.
                this.lastKeyword = "";
                this.stateStack.Clear();
                this.stateStack.Push(State.VCALENDAR);

                while ((s = sr.ReadLine()) != null)
                {
                    if (s == Components.END_VCALENDAR)
                    {
                        closed = true;
                        break;
                    }
                    else if (s.StartsWith(" "))
                    {
                        // 複数行
                        buffer.Append(s.Substring(1));
                        // A line starting with a space continues the previous one; the space is
                        // dropped and the text is buffered until the next key:value line.
                        isMulti = true;
                        continue;
                    }

                    string[] item = GetKeyValue(s);
                    if (item == null)
                    {
                        // A line with no colon is treated as continuation text too and appended
                        // whole.
                        buffer.Append(s);
                        isMulti = true;
                        continue;
                    }

                    if (isMulti)
                    {
                        // The buffered text must be added before the switch below, otherwise a
                        // following BEGIN:VEVENT would push a new event and the text would land
                        // there instead of on the previous property.
                        this.AddCalendarComponent(buffer.ToString());
                        buffer.Clear();
                        isMulti = false;
                    }

                    // Only exact BEGIN:VEVENT and END:VEVENT lines change the state; every other
                    // line falls through and is stored as a property.
                    switch (s)
                    {
                        #region VEVENT
                        case Components.BEGIN_VEVENT:
                            this.stateStack.Push(State.VEVENT);
                            // The new dictionary becomes the last entry of vEvents, which is where
                            // AddCalendarComponent writes while VEVENT is on top of the stack.
                            this.vEvents.Add(new Dictionary<string, string>());
                            continue;
                        case Components.END_VEVENT:
                            // An END:VEVENT that does not close a VEVENT ends parsing with false.
                            if (this.stateStack.Pop() != State.VEVENT)
                            {
                                return false;
                            }
                            continue;
                        #endregion
                    }

                    // Stored under whichever component is on top of the stack.
                    this.AddCalendarComponent(item[0], item[1]);

                    if ((item[0] == "END") && (this.stateStack.Count == 0))
                    {
                        return false;
                    }
                }
            }

            // Success needs END:VCALENDAR with only VCALENDAR left on the stack, so every
            // BEGIN:VEVENT must have been closed; reaching the end of the stream without
            // END:VCALENDAR returns false.
            if (closed && this.stateStack.Count != 1)
            {
                return false;
            }

            return closed;
        }

        /// <summary>
        /// Appends continuation text to the last property of the current event, and only if that
        /// property exists; continuation text while VCALENDAR is on top is dropped.
        /// </summary>
        private void AddCalendarComponent(string text)
        {
            switch (this.stateStack.Peek())
            {
                case State.VEVENT:
                    int pos = this.vEvents.Count - 1;
                    if (this.vEvents[pos].ContainsKey(this.lastKeyword))
                    {
                        this.vEvents[pos][this.lastKeyword] += text;
                    }
                    break;
            }
        }

        /// <summary>
        /// A repeated key has its values joined with no separator, so two CATEGORIES lines with A
        /// and B give AB. The key is remembered for any continuation lines that follow.
        /// </summary>
        private void AddCalendarComponent(string key, string value)
        {
            int pos;
            switch (this.stateStack.Peek())
            {
                case State.VCALENDAR:
                    if (this.vCalendar.ContainsKey(key))
                    {
                        this.vCalendar[key] += value;
                    }
                    else
                    {
                        this.vCalendar[key] = value;
                    }
                    break;
                case State.VEVENT:
                    pos = this.vEvents.Count - 1;
                    if (this.vEvents[pos].ContainsKey(key))
                    {
                        this.vEvents[pos][key] += value;
                    }
                    else
                    {
                        this.vEvents[pos][key] = value;
                    }
                    break;
            }
            this.lastKeyword = key;
        }

        /// <summary>
        /// 行の中のKey:Valueを分けて返します。
        /// </summary>
        /// <param name="line">分割する行を指定します。</param>
        /// <returns>Key と Value の配列を返します。区切りがない場合は null を返します。</returns>
        private string[] GetKeyValue(string line)
        {
            string[] result = null;

            int pos = line.IndexOf(':');
            if (pos != -1)
            {
                // Splits at the first colon only, so later colons, such as those inside a URL
                // value, stay in the value.
                result = new string[] { line.Substring(0, pos), line.Substring(pos + 1) };
            }
            return result;
        }
        #endregion
    }

    /// <summary>
    /// Day record shared by the control and iCalendar: ymd uses the same yyyymmdd encoding as
    /// CheckBoxCalendarItem.Ymd, and summary is the text stored for that day.
    /// </summary>
    public class CalendarDayBox
    {
        public int ymd;
        public string summary;
    }


    /// <summary>
    /// CheckBoxCalendar拡張メソッドクラス
    /// </summary>
    public static class CheckBoxCalendarUtil
    {
        /// <summary>
        /// Downloads and parses in one call; request errors propagate, and if parsing stops early
        /// the events read up to that point are still returned.
        /// </summary>
        public static CalendarDayBox[] GetEventsFromIcs(string url)
        {
            iCalendar calendar = new iCalendar(url);
            return calendar.GetEvents();
        }
    }
}
