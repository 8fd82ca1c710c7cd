/*
 * Lets the user pick a year, month, view mode and view type, and lists printable targets for that
 * choice: one row per user with a total, or one row per day with a count. Each setter validates or
 * normalizes its input, records errors by property name, and calls RefreshList. RefreshList
 * fetches data from SkdUtil into a dynamic field and rebuilds TargetPrintCollection through the
 * monthly or daily builder. The commands flip every row's selection or open an HTML or XPS preview
 * window for the selected Ids; the preview commands' check requires no errors and at least one
 * selected row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using SoldaLix.Common;
using SynoTec.Util;
using SynoTec.Model.User;

namespace SoldaLix.ViewModel
{
    internal class SelectionViewModel : ViewModelBase
    {
        #region private member

        private readonly DelegateCommand _changeCheckCommand;
        private readonly DelegateCommand _printPreviewHtmlCommand;
        private readonly DelegateCommand _printPreviewXpsCommand;

        /// <summary>
        /// State of the select-all toggle; ChangeCheck flips it and RefreshList clears it, so the
        /// first toggle after a reload selects every row.
        /// </summary>
        private bool _toggle;
        /// <summary>
        /// Holds what the last SkdUtil call returned: an indexable list of entries with user and
        /// count for the monthly view, or a sequence of DailyItem for the daily view, read only
        /// through dynamic binding.
        /// </summary>
        private dynamic _list;
        private string _year;
        private string _month;
        /// <summary>
        /// 0 selects the per-user monthly view and 1 the per-day view; RefreshList rebuilds no rows
        /// for any other value.
        /// </summary>
        private int _selectedViewMode;
        private ViewType _selectedViewType;

        #endregion

        #region prop

        public ObservableCollection<TargetPrintData> TargetPrintCollection { get; set; }
        public ICollectionView SortedCollection { get; set; }

        public string YearStr
        {
            get { return _year; }

            set
            {
                if (_year == value) return;
                _year = value;

                int result;
                // The raw text is kept even when invalid, and the YearStr error entry is set or
                // cleared before the refresh runs.
                if (!int.TryParse(value, out result)) { errors["YearStr"] = "数字を入力してください。"; }
                else if (value.Length != 4) { errors["YearStr"] = "4桁である必要があります。"; }
                else errors.Remove("YearStr");

                RefreshList();
            }
        }

        public string MonthStr
        {
            get { return _month; }

            set
            {
                if (_month == value) return;
                _month = value;

                int year;
                // Rollover needs a numeric year; without one, 13 and 0 fall through to the range
                // error below.
                bool isYear = int.TryParse(_year, out year);
                int result;

                if (!int.TryParse(value, out result)) { errors["MonthStr"] = "数字を入力してください。"; }
                else if (isYear && result == 13)
                {
                    // Month 13 wraps forward to month 1 of the next year, and month 0 below wraps
                    // back to 12 of the previous year, so stepping past either end crosses years.
                    // The year field is written directly, skipping the YearStr setter, so its
                    // change is raised by hand.
                    _year = (++year).ToString();
                    _month = "1";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (isYear && result == 0)
                {
                    _year = (--year).ToString();
                    _month = "12";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (result > 12 || result < 1) { errors["MonthStr"] = "月の範囲を超えています。"; }
                else errors.Remove("MonthStr");

                RefreshList();
            }
        }

        public int SelectedViewMode
        {
            get { return _selectedViewMode; }

            set
            {
                if (_selectedViewMode == value) return;
                _selectedViewMode = value;
                RefreshList();
            }
        }

        public ViewType SelectedViewType
        {
            get { return _selectedViewType; }

            set
            {
                if (_selectedViewType == value) return;
                _selectedViewType = value;
                RefreshList();
            }
        }

        #endregion

        #region ctor

        public SelectionViewModel(int year, int month)
        {
            // Fields are set directly, so the setters' validation and refresh do not run here.
            _year = year.ToString();
            _month = month.ToString();
            TargetPrintCollection = new ObservableCollection<TargetPrintData>();

            _changeCheckCommand = new DelegateCommand(ChangeCheck);
            _printPreviewHtmlCommand = new DelegateCommand(PrintPreviewHtml, CanPrintPreview);
            _printPreviewXpsCommand = new DelegateCommand(PrintPreviewXps, CanPrintPreview);

            // _selectedViewMode already defaults to 0, so the setter returns early without
            // refreshing; the explicit RefreshList call loads the first list.
            SelectedViewMode = 0;
            RefreshList();
        }

        #endregion

        #region command

        public ICommand ChangeCheckCommand { get { return _changeCheckCommand; } }
        public ICommand PrintPreviewHtmlCommand { get { return _printPreviewHtmlCommand; } }
        public ICommand PrintPreviewXpsCommand { get { return _printPreviewXpsCommand; } }

        private void ChangeCheck()
        {
            _toggle = !_toggle;
            // Every row gets the same new value whatever its previous state, so a partly selected
            // list becomes fully selected or fully cleared.
            foreach (var item in TargetPrintCollection)
            {
                item.IsSelected = _toggle;
            }
        }

        private void PrintPreviewHtml()
        {
            // Ids are read in SortedCollection's order, so the preview follows the displayed sort;
            // with nothing selected no window opens. An Id is a user id in the monthly view and a
            // yyyymmdd value in the daily view.
            var list = (from n in SortedCollection.Cast<TargetPrintData>() where n.IsSelected select n.Id).ToArray();
            if (list.Length == 0) return;

            int year = int.Parse(_year);
            int month = int.Parse(_month);

            // Any mode other than 0 is passed to the window as Daily.
            var item = new PrintPreviewHtmlWindow(year, month, list, SelectedViewMode != 0 ? ViewMode.Daily : ViewMode.Monthly, SelectedViewType);
            item.Show();
        }

        private void PrintPreviewXps()
        {
            // Mirrors PrintPreviewHtml step for step; only the window type differs.
            var list = (from n in SortedCollection.Cast<TargetPrintData>() where n.IsSelected select n.Id).ToArray();
            if (list.Length == 0) return;

            int year = int.Parse(_year);
            int month = int.Parse(_month);

            var item = new PrintPreviewXpsWindow(year, month, list, SelectedViewMode != 0 ? ViewMode.Daily : ViewMode.Monthly, SelectedViewType);
            item.Show();
        }

        public bool CanPrintPreview()
        {
            return !HasErrors && TargetPrintCollection.Where(n => n.IsSelected).Any();
        }

        #endregion

        #region private method

        private void RefreshList()
        {
            // While an input error is recorded the current rows stay as they are; the parses below
            // assume the year and month strings are numeric.
            if (HasErrors) return;
            // Clearing _toggle makes the next ChangeCheck select all new rows.
            _toggle = false;
            _list = null;

            int year = int.Parse(_year);
            int month = int.Parse(_month);

            switch (SelectedViewMode)
            {
                case 0:
                    if (SelectedViewType == ViewType.Riyou)
                        _list = SkdUtil.GetRiyouEnScheduled(year, month);
                    else
                        _list = SkdUtil.GetHelperEnScheduled(year, month);
                    RefreshViewMonthly();
                    break;
                case 1:
                    if (SelectedViewType == ViewType.Riyou)
                        _list = SkdUtil.GetRiyouDailyList(year, month, false);
                    else
                        _list = SkdUtil.GetHelperDailyList(year, month, false);
                    RefreshViewDaily();
                    break;
            }
        }

        private void RefreshViewDaily()
        {
            // Ordered from Saturday so that (weekday of the 1st + day) % 7 lands on the right
            // character: if the 1st is a Sunday, DayOfWeek is 0, day 1 gives index 1 (Sunday) and
            // day 7 gives index 0 (Saturday).
            const string weekdayStr = "土日月火水木金";
            TargetPrintCollection.Clear();

            TargetPrintData item = null;
            // Starting at -1 guarantees the first item opens a new row, since no real day is -1.
            int tempY = -1, tempM = -1, tempD = -1, weekday = 0;

            int count = 0;
            int totalTime = 0;

            // Consecutive DailyItems with the same day form one row, which is added only when a
            // different day starts or after the loop, so items of one day are expected to arrive
            // together.
            foreach (dynamic value in (IEnumerable)_list)
            {
                DailyItem daily = (DailyItem)value;
                // ymd holds the date as yyyymmdd digits: dividing by 10000 gives the year, the
                // next two digits the month and the last two the day.
                int ymd = daily.ymd;
                int year = ymd / 10000;
                int month = (ymd - year * 10000) / 100;
                int day = ymd % 100;

                if (year != tempY && month != tempM)
                {
                    tempY = year;
                    tempM = month;
                    weekday = (int)new DateTime(year, month, 1).DayOfWeek;
                }

                if (day != tempD)
                {
                    tempD = day;
                    if (item != null)
                    {
                        // Closes the previous day's row: Column3 shows how many DailyItems fell on
                        // that day, Total the sum of their inner item counts.
                        item.Column3 = count.ToString() + "人";
                        item.Total = totalTime;
                        TargetPrintCollection.Add(item);
                    }
                    count = totalTime = 0;
                    item = new TargetPrintData { Column1 = string.Format("{0,2}日 ({1})", day, weekdayStr[(weekday + day) % 7]) };
                    item.Id = ymd;
                }
                
                count++;
                totalTime += daily.items.Count;
            }

            // Adds the last day, which the loop never closes; an empty list leaves item null and
            // adds nothing.
            if (item != null)
            {
                item.Column3 = count.ToString() + "人";
                item.Total = totalTime;
                TargetPrintCollection.Add(item);
            }
        }

        private void RefreshViewMonthly()
        {
            TargetPrintCollection.Clear();

            // Each entry becomes one row: name1 and name2 joined without a separator, kana in
            // Column2, the helper note in Column3 and count as Total.
            for (int i = 0; i < _list.Count; i++)
            {
                var item = new TargetPrintData
                {
                    Column1 = _list[i].user.name1 + _list[i].user.name2,
                    Column2 = _list[i].user.kana,
                    Column3 = GetNotes(_list[i].user),
                    Total = _list[i].count,
                };

                // The user id is what the preview windows receive for each selected row.
                item.Id = _list[i].user.id;

                TargetPrintCollection.Add(item);
            }
        }

        /// <summary>
        /// Only helpers get a note, taken from their level. Other users, and other levels,
        /// get an empty string.
        /// </summary>
        private string GetNotes(UserBase u)
        {
            if (u is Helper)
            {
                switch (((Helper)u).level)
                {
                    case 16: return "登録";
                    case 32: return "一般";
                    case 64: return "リーダー";
                }
            }
            return "";
        }

        #endregion
    }
}
