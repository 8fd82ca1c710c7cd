/*
 * Backs a dialog that collects the options for a daily Excel export of one month, then runs that
 * export in the background. The constructor fills the list of output columns, loads all users in
 * kana order and builds the day list from the month's schedule. Editing the year or month text
 * rebuilds the day list. Commands move users between the full list and the excluded or preferred
 * lists, and reorder the preferred users and the columns. They read the selections from the
 * Selected*List fields, which the view must set first. Ok passes the ticked days, the user lists
 * and the column order to ExcelDailyUtil.DataToExcel, and stays disabled until the worker
 * finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using SynoTec.Model;
using SynoTec.Model.User;
using SynoTec.Util;
using SoldaLix.Common;
using SoldaLix.Util;

namespace SoldaLix.ViewModel
{
    /// <summary>
    /// Each setter below records or clears its own entry in errors, keyed by the property name.
    /// </summary>
    class ExcelDailyViewModel : ViewModelBase
    {
        readonly DelegateCommand _addExcludeUserCommand;
        readonly DelegateCommand _removeExcludeUserCommand;
        readonly DelegateCommand _addPreUserCommand;
        readonly DelegateCommand _removePreUserCommand;
        readonly DelegateCommand _upPreUserCommand;
        readonly DelegateCommand _downPreUserCommand;
        readonly DelegateCommand _upCoreItemCommand;
        readonly DelegateCommand _downCoreItemCommand;
        readonly DelegateCommand _okCommand;
        /// <summary>
        /// The list starts at Saturday so that index (weekday of the 1st + day number) lands on the
        /// right name; RefreshDay relies on this.
        /// </summary>
        string[] week = { "土", "日", "月", "火", "水", "木", "金" };
        /// <summary>
        /// Year, month and line count are kept as text so the setters can hold invalid input and
        /// report it. They are parsed with int.Parse in RefreshDay and Ok.
        /// </summary>
        string _year;
        string _month;
        string _defLine;

        public ExcelDailyViewModel(int year, int month)
        {
            _year = year.ToString();
            _month = month.ToString();
            // Default line count, parsed and passed to the exporter when Ok runs.
            _defLine = "56";
            // Tag identifies each column for reordering and stays fixed while its position
            // changes. The order of this list at the time Ok runs is the order handed to the
            // exporter.
            CoreList = new ObservableCollection<CoreItem> {
                new CoreItem { Tag = 0, Space = 5, Name = "利用者名" },
                new CoreItem { Tag = 1, Space = 3, Name = "ヘルパー名" },
                new CoreItem { Tag = 2, Space = 5, Name = "2人目同行者" },
                new CoreItem { Tag = 3, Space = 8, Name = "サービス内容" },
                new CoreItem { Tag = 4, Space = 3, Name = "開始報告時刻" },
                new CoreItem { Tag = 5, Space = 5, Name = "派遣予定時間" },
                new CoreItem { Tag = 6, Space = 7, Name = "終了実績時間" },
                new CoreItem { Tag = 7, Space = 2, Name = "終了報告時刻" }
            };
            
            DayList = new ObservableCollection<SelectDayModel>();
            AllUser = new ObservableCollection<SelectUserModel>();
            ExcludeUser = new ObservableCollection<SelectUserModel>();
            PreUser = new ObservableCollection<SelectUserModel>();

            // All users start in AllUser in kana order. SortAllUser restores this order after
            // users come back from the other lists.
            foreach (Riyou item in UserUtil.GetRiyous()
                                            .OrderBy(n => n.kana))
            {
                AllUser.Add(new SelectUserModel { User = item });
            }

            _addExcludeUserCommand = new DelegateCommand(AddExcludeUser);
            _removeExcludeUserCommand = new DelegateCommand(RemoveExcludeUser);
            _addPreUserCommand = new DelegateCommand(AddPreUser);
            _removePreUserCommand = new DelegateCommand(RemovePreUser);
            _upPreUserCommand = new DelegateCommand(UpPreUser);
            _downPreUserCommand = new DelegateCommand(DownPreUser);
            _upCoreItemCommand = new DelegateCommand(UpCoreItem);
            _downCoreItemCommand = new DelegateCommand(DownCoreItem);
            // Only Ok has a can-execute check. The other commands guard themselves inside their
            // methods.
            _okCommand = new DelegateCommand(Ok, CanOk);

            RefreshDay();
        }

        /// <summary>
        /// Rebuilds DayList with one entry per day that has schedule rows, recording the number of
        /// rows (人) and the number of items (件) on that day. Rows of the same day must arrive next
        /// to each other: a day is closed when a row with a different day number appears, so a day
        /// that reappears later starts a new entry.
        /// </summary>
        void RefreshDay()
        {
            // When HasErrors is true the list is left unchanged and the int.Parse calls below are
            // not reached.
            if (HasErrors)
            {
                return;
            }

            List<DailyItem> dailyList = SkdUtil.GetRiyouDailyList(int.Parse(_year), int.Parse(_month), false);

            DayList.Clear();
            SelectDayModel dd = null;
            int tmpYear = -1;
            int tmpMonth = -1;
            int tmpDay = -1;
            int dow = 0;
            int personCnt = 0;
            int recCnt = 0;
            int recTotal = 0;

            foreach (DailyItem item in dailyList)
            {
                // ymd packs the date as yyyymmdd. For example, 20240315 gives year 20240315 /
                // 10000 = 2024, month (20240315 - 20240000) / 100 = 3 and day 20240315 % 100 = 15.
                int ymd = item.ymd;

                int theYear = ymd / 10000;
                int theMonth = (ymd - theYear * 10000) / 100;
                int theDay = ymd % 100;

                // On the first row both tracking values are -1, so the weekday of the 1st of that
                // row's month is computed here.
                if (theYear != tmpYear && theMonth != tmpMonth)
                {
                    tmpYear = theYear;
                    tmpMonth = theMonth;
                    DateTime dt = new DateTime(theYear, theMonth, 1);
                    // DayOfWeek counts Sunday as 0, and week starts at Saturday, so week[(dow +
                    // day) % 7] names the right weekday. If the 1st is a Sunday, dow is 0: day 1
                    // gives week[1] = 日 and day 7 gives week[0] = 土.
                    dow = (int)dt.DayOfWeek;
                }

                // A new day number closes the previous entry with its totals and opens a new one.
                // On the first row dd is still null, so nothing is added yet.
                if (theDay != tmpDay)
                {
                    tmpDay = theDay;
                    if (dd != null)
                    {
                        dd.Persons = personCnt.ToString() + "人";
                        dd.Total = recTotal.ToString() + "件";
                        DayList.Add(dd);
                    }
                    // Both counters restart for the new day.
                    personCnt = recTotal = 0;
                    dd = new SelectDayModel(ymd) { Name = string.Format("{0,2}日 ({1})", theDay, week[(dow + theDay) % 7]) };
                }

                // Each row counts as one person, and its item count is added to the day's total.
                personCnt++;
                recCnt = item.items.Count;
                recTotal += recCnt;
            }

            // The loop only adds an entry when the day changes, so the last day is added here.
            // With no rows, DayList stays empty.
            if (dd != null)
            {
                dd.Persons = personCnt.ToString() + "人";
                dd.Total = recTotal.ToString() + "件";
                DayList.Add(dd);
            }
        }

        /// <summary>
        /// Accepts any text, but records an error unless the text is an integer of exactly 4
        /// characters. The day list is rebuilt on every change, and RefreshDay skips the rebuild
        /// while HasErrors is true.
        /// </summary>
        public string YearStr
        {
            get { return _year; }
            set
            {
                if (_year == value)
                {
                    return;
                }

                _year = value;

                int year;
                if (!int.TryParse(value, out year))
                {
                    errors["YearStr"] = "数字を入力してください。";
                }
                else if (value.Length != 4)
                {
                    errors["YearStr"] = "4桁である必要があります。";
                }
                else
                {
                    errors.Remove("YearStr");
                }

                RefreshDay();
            }
        }

        /// <summary>
        /// When the year text parses, 13 and 0 roll over into the next or previous year. With year
        /// 2024, month 13 becomes 2025 and 1, and month 0 becomes 2023 and 12. Any other value
        /// outside 1 to 12 records a range error.
        /// </summary>
        public string MonthStr
        {
            get { return _month; }
            set
            {
                if (_month == value)
                {
                    return;
                }

                _month = value;

                int year;
                bool isYear = int.TryParse(_year, out year);

                int month;
                if (!int.TryParse(value, out month))
                {
                    errors["MonthStr"] = "数字を入力してください。";
                }
                else if (isYear && month == 13)
                {
                    // The fields are written directly, without going through the YearStr setter,
                    // so the year change is announced here by hand.
                    _year = (++year).ToString();
                    _month = "1";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (isYear && month == 0)
                {
                    _year = (--year).ToString();
                    _month = "12";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (month > 12 || month < 1)
                {
                    errors["MonthStr"] = "月の範囲を超えています。";
                }
                else
                {
                    errors.Remove("MonthStr");
                }

                RefreshDay();
            }
        }

        /// <summary>
        /// Must be an integer of 1 or more. Unlike year and month, changing it does not rebuild the
        /// day list; it is parsed only when Ok runs.
        /// </summary>
        public string DefLine
        {
            get { return _defLine; }
            set
            {
                if (_defLine == value)
                {
                    return;
                }

                _defLine = value;

                int defline;
                if (!int.TryParse(value, out defline))
                {
                    errors["DefLine"] = "数字を入力してください。";
                }
                else if (defline < 1)
                {
                    errors["DefLine"] = "1以上にしてください。";
                }
                else
                {
                    errors.Remove("DefLine");
                }
            }
        }

        public ObservableCollection<CoreItem> CoreList { get; set; }
        public ObservableCollection<SelectDayModel> DayList { get; set; }
        public ObservableCollection<SelectUserModel> AllUser { get; set; }
        public ObservableCollection<SelectUserModel> ExcludeUser { get; set; }
        public ObservableCollection<SelectUserModel> PreUser { get; set; }
        public bool MultiUpper { get; set; }

        /// <summary>
        /// The commands read the current selections from these lists, so the lists must be set
        /// before any command runs.
        /// </summary>
        public IList SelectedAllList;
        public IList SelectedExcludeList;
        public IList SelectedPreList;
        public IList SelectedCoreList;
        /// <summary>
        /// Only TimeToName is told apart: Ok passes true for it and false for every other mode.
        /// </summary>
        public SortMode SelectedSortMode { get; set; }

        /// <summary>
        /// These are set and announced after a move so the view can keep the moved item selected.
        /// </summary>
        public CoreItem SelectedCoreItem { get; set; }
        public SelectUserModel SelectedPreUser { get; set; }

        public ICommand AddExcludeUserCommand { get { return _addExcludeUserCommand; } }
        public ICommand RemoveExcludeUserCommand { get { return _removeExcludeUserCommand; } }
        public ICommand AddPreUserCommand { get { return _addPreUserCommand; } }
        public ICommand RemovePreUserCommand { get { return _removePreUserCommand; } }
        public ICommand UpPreUserCommand { get { return _upPreUserCommand; } }
        public ICommand DownPreUserCommand { get { return _downPreUserCommand; } }
        public ICommand UpCoreItemCommand { get { return _upCoreItemCommand; } }
        public ICommand DownCoreItemCommand { get { return _downCoreItemCommand; } }
        public ICommand OkCommand { get { return _okCommand; } }

        /// <summary>
        /// The selection is copied into an ArrayList first because removing users from AllUser can
        /// change the selection list while the loop runs. An empty selection adds nothing. Removing
        /// users leaves AllUser in kana order, so no resort is needed here.
        /// </summary>
        void AddExcludeUser()
        {
            foreach (SelectUserModel user in new ArrayList(SelectedAllList))
            {
                ExcludeUser.Add(user);
                AllUser.Remove(user);
            }
        }

        /// <summary>
        /// Returned users are appended to the end of AllUser, so SortAllUser restores the kana
        /// order afterwards.
        /// </summary>
        void RemoveExcludeUser()
        {
            if (SelectedExcludeList.Count == 0)
            {
                return;
            }

            foreach (SelectUserModel user in new ArrayList(SelectedExcludeList))
            {
                AllUser.Add(user);
                ExcludeUser.Remove(user);
            }

            SortAllUser();
        }

        /// <summary>
        /// Appends the selected users to PreUser in selection order. The order of PreUser is the
        /// order passed to the exporter.
        /// </summary>
        void AddPreUser()
        {
            foreach (SelectUserModel user in new ArrayList(SelectedAllList))
            {
                PreUser.Add(user);
                AllUser.Remove(user);
            }
        }

        void RemovePreUser()
        {
            if (SelectedPreList.Count == 0)
            {
                return;
            }

            foreach (SelectUserModel user in new ArrayList(SelectedPreList))
            {
                AllUser.Add(user);
                PreUser.Remove(user);
            }

            SortAllUser();
        }

        /// <summary>
        /// Sorts by kana. When the list is rebuilt, the items are added again in that order.
        /// </summary>
        void SortAllUser()
        {
            List<SelectUserModel> sorted = AllUser
                                            .OrderBy(n => n.User.kana)
                                            .ToList();
            
            AllUser.Clear();

            foreach (var u in sorted)
            {
                AllUser.Add(u);
            }
        }

        /// <summary>
        /// Works only when exactly one user is selected and there are at least two preferred users.
        /// The user is found by id, removed and reinserted one place earlier. A user at index 0
        /// goes back to index 0, so the first user stays first.
        /// </summary>
        void UpPreUser()
        {
            if (SelectedPreList.Count != 1 || PreUser.Count <= 1)
            {
                return;
            }

            SelectUserModel su = (SelectUserModel)SelectedPreList[0];
            int i = 0;

            for (; i < PreUser.Count; i++)
            {
                if (PreUser[i].User.id == su.User.id)
                {
                    PreUser.RemoveAt(i);
                    break;
                }
            }

            if (i != 0)
            {
                i--;
            }

            PreUser.Insert(i, su);

            SelectedPreUser = su;
            RaisePropertyChanged("SelectedPreUser");
        }

        /// <summary>
        /// After the removal Count is one smaller, so the user is reinserted one place later unless
        /// it was last. With three users, index 0 moves to 1, while index 2 finds i equal to the
        /// new Count of 2 and is put back at 2.
        /// </summary>
        void DownPreUser()
        {
            if (SelectedPreList.Count != 1 || PreUser.Count <= 1)
            {
                return;
            }

            SelectUserModel su = (SelectUserModel)SelectedPreList[0];
            int i = 0;

            for (; i < PreUser.Count; i++)
            {
                if (PreUser[i].User.id == su.User.id)
                {
                    PreUser.RemoveAt(i);
                    break;
                }
            }

            if (i != PreUser.Count)
            {
                i++;
            }

            PreUser.Insert(i, su);

            SelectedPreUser = su;
            RaisePropertyChanged("SelectedPreUser");
        }

        /// <summary>
        /// The same move as UpPreUser for output columns, matching by Tag and requiring exactly one
        /// selected column.
        /// </summary>
        void UpCoreItem()
        {
            if (SelectedCoreList.Count != 1)
            {
                return;
            }

            CoreItem ci = (CoreItem)SelectedCoreList[0];
            int i = 0;

            for (; i < CoreList.Count; i++)
            {
                if (CoreList[i].Tag == ci.Tag)
                {
                    CoreList.RemoveAt(i);
                    break;
                }
            }

            if (i != 0)
            {
                i--;
            }

            CoreList.Insert(i, ci);

            SelectedCoreItem = ci;
            RaisePropertyChanged("SelectedCoreItem");
        }

        /// <summary>
        /// Mirrors DownPreUser: the last column stays last because i equals the shortened Count.
        /// </summary>
        void DownCoreItem()
        {
            if (SelectedCoreList.Count != 1)
            {
                return;
            }

            CoreItem ci = (CoreItem)SelectedCoreList[0];
            int i = 0;

            for (; i < CoreList.Count; i++)
            {
                if (CoreList[i].Tag == ci.Tag)
                {
                    CoreList.RemoveAt(i);
                    break;
                }
            }

            if (i != CoreList.Count)
            {
                i++;
            }

            CoreList.Insert(i, ci);

            SelectedCoreItem = ci;
            RaisePropertyChanged("SelectedCoreItem");
        }

        /// <summary>
        /// Exports only the days ticked in DayList, using each day's yyyymmdd Tag. With no days
        /// ticked, nothing starts.
        /// </summary>
        void Ok()
        {
            int[] ymds = DayList.Where(n => n.IsSelected)
                                .Select(n => n.Tag)
                                .ToArray();

            if (ymds.Length == 0)
            {
                return;
            }

            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // The argument expressions run inside DoWork, so the fields and the three collections
            // are read on the worker thread when the export starts, not when Ok is called.
            bw.DoWork += (sender, e) =>
                            {
                                ExcelDailyUtil.DataToExcel(int.Parse(_year),
                                                            int.Parse(_month),
                                                            int.Parse(_defLine),
                                                            SelectedSortMode == SortMode.TimeToName,
                                                            MultiUpper,
                                                            ymds,
                                                            ExcludeUser.Select(n => n.User.id).ToArray(),
                                                            PreUser.Select(n => n.User.id).ToArray(),
                                                            CoreList.ToArray());
           
                            };
            // Runs after the export ends, whether or not it threw. An exception from DataToExcel
            // arrives as e.Error and is shown in a message box.
            bw.RunWorkerCompleted += (sender, e) =>
                                        {
                                            bw.Dispose();
                                            if (e.Error != null)
                                            {
                                                MessageBox.Show("Error: " + e.Error.Message + " Line: " + e.Error.Source, "Error");
                                            }

                                            GC.Collect();

                                            // Clearing the flag and raising CanExecuteChanged
                                            // enables Ok again. StateProp reports the flag to the
                                            // view.
                                            processing = false;
                                            RaisePropertyChanged("StateProp");
                                            _okCommand.RaiseCanExecuteChanged();
                                        };
            // Set before the worker starts, so CanOk returns false for the whole export.
            processing = true;
            RaisePropertyChanged("StateProp");
            bw.RunWorkerAsync();
        }

        bool processing;

        /// <summary>
        /// Ok is allowed only when there are no validation errors and no export is running.
        /// </summary>
        public bool CanOk()
        {
            return !HasErrors && !processing;
        }

        public bool StateProp { get { return processing; } }
    }

    /// <summary>
    /// One output column. Tag fixes its identity during reordering, and the whole item, including
    /// Space and Name, is passed to the exporter.
    /// </summary>
    class CoreItem
    {
        public int Tag;
        public int Space;

        public string Name { get; set; }
    }

    /// <summary>
    /// One selectable day. Tag holds the date as yyyymmdd, and Name holds the day number
    /// right-aligned to two characters followed by the weekday. Persons and Total hold the counts
    /// with their units.
    /// </summary>
    class SelectDayModel
    {
        public int Tag;

        public string Name { get; set; }
        public string Persons { get; set; }
        public string Total { get; set; }
        public bool IsSelected { get; set; }

        public SelectDayModel(int ymd)
        {
            this.Tag = ymd;
        }
    }
}
