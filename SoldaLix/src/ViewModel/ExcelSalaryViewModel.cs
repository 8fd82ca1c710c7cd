/*
 * Builds the salary spreadsheet for a chosen month over the helpers scheduled in it. The year and
 * month setters validate their text into errors and then reload TargetUser from
 * SkdUtil.GetHelperEnScheduled. OkCommand is enabled only while no error is recorded and no export
 * is running. Ok passes the BackgroundWorker itself to ExcelSalaryUtil.DataToExcel together with
 * the parsed year, month and selected users.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SynoTec.Model.User;
using SynoTec.Util;
using SoldaLix.Util;
using System.Windows;
using System.Windows.Input;
using SoldaLix.Common;
using System.ComponentModel;

namespace SoldaLix.ViewModel
{
    class ExcelSalaryViewModel : ViewModelBase
    {
        #region フィールド

        private readonly DelegateCommand _okCommand;
        private string _year;
        private string _month;
        /// <summary>
        /// True from the moment Ok starts the worker until its completion handler runs. It drives
        /// both CanOk and StateProp.
        /// </summary>
        private bool processing;

        #endregion

        #region 初期化

        public ExcelSalaryViewModel(int year, int month)
        {
            _year = year.ToString();
            _month = month.ToString();
            TargetUser = new ObservableCollection<SelectUserModel>();
            _okCommand = new DelegateCommand(Ok, CanOk);

            RefreshUser();
        }

        private void RefreshUser()
        {
            // A recorded error means the year or month may not parse, so the previous list is kept
            // rather than having int.Parse throw.
            if (HasErrors)
                return;

            List<EnScheduledUser> r = SkdUtil.GetHelperEnScheduled(int.Parse(_year), int.Parse(_month));

            // The list is cleared and refilled in query order on every successful reload.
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
                // Non-numeric text and integers that are not four characters long both record an
                // error. The invalid text still stays in _year.
                if (!int.TryParse(value, out i))
                    errors["YearStr"] = "数字を入力してください。";
                else if (value.Length != 4)
                    errors["YearStr"] = "4桁である必要があります。";
                else errors.Remove("YearStr");

                // Called after the error update so that an invalid year skips the reload.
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
                // Rollover needs a parsable year. Without one, 13 and 0 are reported as out of
                // range.
                bool hasYear = int.TryParse(_year, out year);
                int month;
                // With year 2014, entering 13 yields 2015 and month 1, and entering 0 yields 2013
                // and month 12. YearStr is raised because the year changed as a side effect.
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
        public ObservableCollection<SelectUserModel> TargetUser { get; set; }
        #endregion

        #region コマンド

        public ICommand OkCommand
        {
            get
            {
                return _okCommand;
            }
        }

        #region 実行

        private void Ok()
        {
            // 処理
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // Runs on a worker thread. The worker is handed to the export, which has access to its
            // progress reporting, and the users are copied into an array first.
            bw.DoWork += (sender, e) => {
                //メインの非同期処理
                ExcelSalaryUtil.DataToExcel(bw,
                    int.Parse(_year), int.Parse(_month),
                    TargetUser.Select(n => n.User).ToArray()
                );
            };
            // ProgressChanged is delivered on the thread that started the worker. No progress is
            // shown here.
            bw.ProgressChanged += (sender, e) => {
                // GUIスレッド
            };

            bw.RunWorkerCompleted += (sender, e) => {
                //GUIスレッド
                bw.Dispose();
                // An exception from DoWork surfaces here as e.Error and is shown in a message box.
                // The busy flag is then cleared regardless.
                if (e.Error != null)
                    MessageBox.Show("Error: " + e.Error.Message + " Line: " + e.Error.Source, "Error");
                
                GC.Collect();
                processing = false;
                this.RaisePropertyChanged("StateProp");
                _okCommand.RaiseCanExecuteChanged();
            };

            // The busy flag and StateProp notification come before RunWorkerAsync so the view
            // reflects the running export immediately.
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
