/*
 * Builds the weekly spreadsheet and lets the user sort users into three saved groups: excluded,
 * placed first, and a third group passed separately to the export. The constructor reads the
 * groups as id lists from an XML file under the Personal folder. Users in any saved group are
 * removed from AllUser, and AllUser is ordered by kana. The add and remove commands move the
 * current selections between AllUser and each group. The up and down commands reorder the
 * placed-first group. Ok writes the three groups back to the file, then runs
 * ExcelWeeklyUtil.DataToExcel on a BackgroundWorker with the parsed fields and those id arrays.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SynoTec;
using SynoTec.Model.User;
using SynoTec.Util;
using SoldaLix.Util;
using System.Windows;
using System.Windows.Input;
using SoldaLix.Common;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.IO;
using System.Collections;

namespace SoldaLix.ViewModel
{
    /// <summary>
    /// The persisted form of the three groups, each an array of user ids. For preusers, the array
    /// order is the order of the PreUser list, as set with the up and down commands.
    /// </summary>
    [DataContract]
    class ExcelWeeklySetting
    {
        [DataMember]
        public int[] preusers;
        [DataMember]
        public int[] excludeusers;
        [DataMember]
        public int[] timespusers;
    }

    class ExcelWeeklyViewModel : ViewModelBase
    {
        #region フィールド

        private readonly DelegateCommand _addExcludeUserCommand;
        private readonly DelegateCommand _removeExcludeUserCommand;
        private readonly DelegateCommand _addPreUserCommand;
        private readonly DelegateCommand _removePreUserCommand;
        private readonly DelegateCommand _addTimeSpUserCommand;
        private readonly DelegateCommand _removeTimeSpUserCommand;
        private readonly DelegateCommand _upPreUserCommand;
        private readonly DelegateCommand _downPreUserCommand;
        
        private readonly DelegateCommand _okCommand;
        private string _path;
        private string _year;
        private string _month;
        private string _length;
        private string _defLine;
        /// <summary>
        /// The current multi-selection of each list. The move commands copy one of these before
        /// changing any collection.
        /// </summary>
        public IList SelectedAllList;
        public IList SelectedExcludeList;
        public IList SelectedPreList;
        public IList SelectedTimeSpList;
        /// <summary>
        /// Set while the export worker runs. CanOk and StateProp read it.
        /// </summary>
        private bool processing;

        #endregion

        #region 初期化

        public ExcelWeeklyViewModel(int year, int month)
        {
            // The settings file sits in a fixed subfolder of the Personal folder and is both read
            // here and rewritten by Ok.
            _path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), @"selrodor\peldevex\excelweeklywindow.xml");

            ExcelWeeklySetting ews = null;
            if (File.Exists(_path))
            {
                try
                {
                    string s = File.ReadAllText(_path);
                    // Any read or parse failure is swallowed and leaves ews null. The form then
                    // starts with every user in AllUser and all groups empty.
                    ews = s.DeserializeFromXml<ExcelWeeklySetting>();
                }
                catch (Exception) { }
            }
            
            _year = year.ToString();
            _month = month.ToString();
            _length = "0";
            _defLine = "162";
            EnShort = true;
            TargetUser = new ObservableCollection<SelectUserModel>();
            AllUser = new ObservableCollection<SelectUserModel>();
            ExcludeUser = new ObservableCollection<SelectUserModel>();
            PreUser = new ObservableCollection<SelectUserModel>();
            TimeSpUser = new ObservableCollection<SelectUserModel>();

            Riyou[] allUsers = UserUtil.GetRiyous();
            if (ews != null)
            {
                // A user in any saved group is kept out of AllUser, so each user appears in only
                // one list when the saved lists hold distinct ids.
                allUsers = allUsers.Where(n => !ews.excludeusers.Contains(n.id) && !ews.preusers.Contains(n.id) && !ews.timespusers.Contains(n.id)).ToArray();
                // The groups are rebuilt from ids through PeldevexCache in their saved order, so a
                // user's position in PreUser survives between sessions.
                foreach (int i in ews.excludeusers)
                    ExcludeUser.Add(new SelectUserModel() { User = PeldevexCache.GetRiyouByID(i) });
                foreach (int i in ews.preusers)
                    PreUser.Add(new SelectUserModel() { User = PeldevexCache.GetRiyouByID(i) });
                foreach (int i in ews.timespusers)
                    TimeSpUser.Add(new SelectUserModel() { User = PeldevexCache.GetRiyouByID(i) });
            }

            // 除外以外の人たち
            foreach (Riyou r in allUsers.OrderBy(n => n.kana))
                AllUser.Add(new SelectUserModel() { User = r });

            _addExcludeUserCommand = new DelegateCommand(AddExcludeUser);
            _removeExcludeUserCommand = new DelegateCommand(RemoveExcludeUser);
            _addPreUserCommand = new DelegateCommand(AddPreUser);
            _removePreUserCommand = new DelegateCommand(RemovePreUser);
            _addTimeSpUserCommand = new DelegateCommand(AddTimeSpUser);
            _removeTimeSpUserCommand = new DelegateCommand(RemoveTimeSpUser);
            _upPreUserCommand = new DelegateCommand(UpPreUser);
            _downPreUserCommand = new DelegateCommand(DownPreUser);
            _okCommand = new DelegateCommand(Ok, CanOk);

            // Fills TargetUser from SkdUtil.GetRiyouEnScheduled for the initial month. Ok does not
            // read TargetUser.
            RefreshUser();
        }

        private void RefreshUser()
        {
            // While any error is recorded, the month text may not parse, so the previous list is
            // kept.
            if (HasErrors)
                return;

            List<EnScheduledUser> r = SkdUtil.GetRiyouEnScheduled(int.Parse(_year), int.Parse(_month));

            TargetUser.Clear();
            foreach (EnScheduledUser scuser in r)
                TargetUser.Add(new SelectUserModel() { User = scuser.user });

        }

        #endregion

        #region プロパティ

        public string YearStr
        {
            get
            {
                return _year;
            }
            set
            {
                if (_year == value)
                    return;
                _year = value;
                
                int i;
                // The text is stored even when invalid. Non-numeric text and integers of other
                // than four characters record an error, and the reload is skipped while the error
                // stands.
                if (!int.TryParse(value, out i))
                    errors["YearStr"] = "数字を入力してください。";
                else if (value.Length != 4)
                    errors["YearStr"] = "4桁である必要があります。";
                else errors.Remove("YearStr");

                RefreshUser();
            }
        }

        public string MonthStr
        {
            get
            {
                return _month;
            }
            set
            {
                if (_month == value)
                    return;

                _month = value;

                int year;
                // A year that does not parse disables rollover, so 13 and 0 become range errors.
                bool hasYear = int.TryParse(_year, out year);
                int month;
                // With year 2014, entering 13 gives 2015 and month 1, and entering 0 gives 2013
                // and month 12. YearStr is raised for the changed year.
                if (!int.TryParse(value, out month))
                    errors["MonthStr"] = "数字を入力してください。";
                else if (hasYear && month == 13)
                {
                    _year = (++year).ToString();
                    _month = "1";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (hasYear && month == 0)
                {
                    _year = (--year).ToString();
                    _month = "12";
                    RaisePropertyChanged("YearStr");
                    errors.Remove("MonthStr");
                }
                else if (month > 12 || month < 1)
                    errors["MonthStr"] = "月の範囲を超えています。";
                else
                    errors.Remove("MonthStr");

                RefreshUser();
            }
        }

        public string LengthStr
        {
            get
            {
                return _length;
            }
            set
            {
                if (_length == value)
                    return;
                _length = value;

                int i;
                // Only parsing is validated, so any integer clears the error, and it is passed to
                // the export unchanged.
                if (!int.TryParse(value, out i))
                {
                    errors["LengthStr"] = "数字を入力してください。";
                    return;
                }

                errors.Remove("LengthStr");
            }
        }

        public string DefLine
        {
            get { return _defLine; }
            set
            {
                if (_defLine == value)
                    return;
                _defLine = value;

                int i;
                // As with LengthStr, any integer is accepted. The constructor starts it at its
                // default text.
                if (!int.TryParse(value, out i))
                {
                    errors["DefLine"] = "数字を入力してください。";
                    return;
                }

                errors.Remove("DefLine");
            }
        }

        /// <summary>
        /// Passed directly to the export. The constructor turns it on.
        /// </summary>
        public bool EnShort { get; set; }
        public ObservableCollection<SelectUserModel> TargetUser { get; set; }
        public ObservableCollection<SelectUserModel> AllUser { get; set; }
        public ObservableCollection<SelectUserModel> ExcludeUser { get; set; }
        public ObservableCollection<SelectUserModel> PreUser { get; set; }
        public ObservableCollection<SelectUserModel> TimeSpUser { get; set; }

        /// <summary>
        /// Reassigned and raised by the up and down commands so the moved user stays selected after
        /// being removed and reinserted.
        /// </summary>
        public SelectUserModel SelectedPreUser { get; set; }

        #endregion

        #region コマンド

        public ICommand AddExcludeUserCommand
        {
            get
            {
                return _addExcludeUserCommand;
            }
        }
        public ICommand RemoveExcludeUserCommand
        {
            get
            {
                return _removeExcludeUserCommand;
            }
        }
        public ICommand AddPreUserCommand
        {
            get
            {
                return _addPreUserCommand;
            }
        }
        public ICommand RemovePreUserCommand
        {
            get
            {
                return _removePreUserCommand;
            }
        }
        public ICommand AddTimeSpUserCommand
        {
            get
            {
                return _addTimeSpUserCommand;
            }
        }
        public ICommand RemoveTimeSpUserCommand
        {
            get
            {
                return _removeTimeSpUserCommand;
            }
        }
        public ICommand UpPreUserCommand
        {
            get
            {
                return _upPreUserCommand;
            }
        }
        public ICommand DownPreUserCommand
        {
            get
            {
                return _downPreUserCommand;
            }
        }
        public ICommand OkCommand
        {
            get
            {
                return _okCommand;
            }
        }

        #region 実行

        private void AddExcludeUser()
        {
            // The selection is copied first because removing items from AllUser can change the
            // live selection during the loop. Added users go to the end of ExcludeUser in
            // selection order, and an empty selection moves nothing.
            foreach (SelectUserModel s in new ArrayList(SelectedAllList))
            {
                ExcludeUser.Add(s);
                AllUser.Remove(s);
            }
        }

        private void RemoveExcludeUser()
        {
            // Nothing to move, and the resort is skipped.
            if (SelectedExcludeList.Count == 0)
                return;

            foreach (SelectUserModel s in new ArrayList(SelectedExcludeList))
            {
                // Returned users are appended to AllUser and then put back in kana order by
                // SortAllUser.
                AllUser.Add(s);
                ExcludeUser.Remove(s);
            }
            SortAllUser();
        }

        private void AddPreUser()
        {
            // Selected users are appended to the end of PreUser in selection order. From there
            // they can be repositioned with the up and down commands.
            foreach (SelectUserModel s in new ArrayList(SelectedAllList))
            {
                PreUser.Add(s);
                AllUser.Remove(s);
            }
        }

        private void RemovePreUser()
        {
            if (SelectedPreList.Count == 0)
                return;

            // The copy guards the loop against the selection changing as users leave PreUser.
            foreach (SelectUserModel s in new ArrayList(SelectedPreList))
            {
                AllUser.Add(s);
                PreUser.Remove(s);
            }
            SortAllUser();
        }

        private void AddTimeSpUser()
        {
            // Moves the selected users from AllUser to the end of TimeSpUser, working from a copy
            // of the selection.
            foreach (SelectUserModel s in new ArrayList(SelectedAllList))
            {
                TimeSpUser.Add(s);
                AllUser.Remove(s);
            }
        }

        private void RemoveTimeSpUser()
        {
            if (SelectedTimeSpList.Count == 0)
                return;

            // Users leaving TimeSpUser go back into AllUser, and AllUser is then resorted by kana.
            foreach (SelectUserModel s in new ArrayList(SelectedTimeSpList))
            {
                AllUser.Add(s);
                TimeSpUser.Remove(s);
            }
            SortAllUser();
        }

        /// <summary>
        /// Rebuilds AllUser sorted by kana. Every item is kept in the rebuilt list.
        /// </summary>
        private void SortAllUser()
        {
            // The sorted copy is taken before Clear, so every item is re-added in kana order.
            var r = AllUser.OrderBy(n => n.User.kana).ToList();
            AllUser.Clear();
            foreach (var s in r)
                AllUser.Add(s);
        }

        private void UpPreUser()
        {
            // Only a single selected user in a list of at least two can be moved.
            if (SelectedPreList.Count != 1 || PreUser.Count <= 1)
                return;
            SelectUserModel u = (SelectUserModel)SelectedPreList[0];
            int n = 0;
            // The user is found by id and removed, leaving n at its former index.
            for (; n < PreUser.Count; n++)
            {
                if (PreUser[n].User.id == u.User.id)
                {
                    PreUser.RemoveAt(n);
                    break;
                }
            }

            // Reinserting one slot earlier moves the user up. With PreUser [A,B,C] and B selected,
            // removal gives [A,C], n becomes 0, and the result is [B,A,C]. A user already at index
            // 0 is reinserted there and stays first.
            if (n != 0)
                n--;
            PreUser.Insert(n, u);
            SelectedPreUser = u;
            this.RaisePropertyChanged("SelectedPreUser");
        }

        /// <summary>
        /// Mirrors UpPreUser, reinserting one slot later.
        /// </summary>
        private void DownPreUser()
        {
            if (SelectedPreList.Count != 1 || PreUser.Count <= 1)
                return;

            SelectUserModel u = (SelectUserModel)SelectedPreList[0];
            int n = 0;
            for (; n < PreUser.Count; n++)
            {
                if (PreUser[n].User.id == u.User.id)
                {
                    PreUser.RemoveAt(n);
                    break;
                }
            }

            // After removal, Count is one smaller, so a user taken from the end is reinserted at
            // the end. With [A,B,C] and B selected, removal gives [A,C], n becomes 2, and the
            // result is [A,C,B]. Moving C leaves the list unchanged.
            if (n != PreUser.Count)
                n++;
            PreUser.Insert(n, u);
            SelectedPreUser = u;
            this.RaisePropertyChanged("SelectedPreUser");
        }

        private void Ok()
        {
            // 保存
            ExcelWeeklySetting ews = new ExcelWeeklySetting();
            // The ids are snapshotted on the UI thread. The same arrays are saved to the file and
            // captured by the worker, so the worker never reads the observable collections.
            ews.excludeusers = ExcludeUser.Select(n => n.User.id).ToArray();
            ews.preusers = PreUser.Select(n => n.User.id).ToArray();
            ews.timespusers = TimeSpUser.Select(n => n.User.id).ToArray();
            // The groups are saved before the export starts, so they are kept even when the export
            // fails.
            File.WriteAllText(_path, ews.SerializeToXml());

            // 処理
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // Runs on a worker thread. The numeric fields are parsed here, after CanOk has allowed
            // the command.
            bw.DoWork += (sender, e) => {
                //メインの非同期処理
                ExcelWeeklyUtil.DataToExcel(
                    int.Parse(_year), int.Parse(_month),
                    int.Parse(_length), int.Parse(_defLine),
                    ews.excludeusers,
                    ews.preusers,
                    ews.timespusers,
                    EnShort
                );
            };

            bw.RunWorkerCompleted += (sender, e) => {
                //GUIスレッド
                bw.Dispose();
                // An exception from DoWork comes back as e.Error and is shown in a message box.
                // The busy flag is cleared either way, and the command is re-queried.
                if (e.Error != null)
                    MessageBox.Show("Error: " + e.Error.Message + " Line: " + e.Error.Source, "Error");

                GC.Collect();
                processing = false;
                this.RaisePropertyChanged("StateProp");
                _okCommand.RaiseCanExecuteChanged();
            };

            // The busy state is published before the worker starts so the view reflects it at
            // once.
            processing = true;
            this.RaisePropertyChanged("StateProp");
            bw.RunWorkerAsync();
        }

        public bool CanOk()
        {
            // Validation errors or a running export disable the command.
            return !HasErrors && !processing;
        }

        public bool StateProp { get { return processing; } }

        #endregion

        #endregion

    }
}
