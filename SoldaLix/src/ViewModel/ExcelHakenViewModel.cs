/*
 * Builds the helper spreadsheet for a chosen month and lists the helpers scheduled in that month.
 * Year, month and Dashin are edited as text, and each setter records or clears its own validation
 * entry in errors. The year and month setters then reload TargetUser from
 * SkdUtil.GetHelperEnScheduled. OkCommand runs only while nothing is recorded in errors and no
 * export is in progress. Ok parses the fields and the Renraku text, then calls
 * ExcelHakenUtil.DataToExcel on a BackgroundWorker and clears the busy flag when the worker
 * finishes.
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
    class ExcelHakenViewModel : ViewModelBase
    {
        #region フィールド

        private readonly DelegateCommand _okCommand;
        private string _year;
        private string _month;
        private string _dashin;
        /// <summary>
        /// Set just before the worker starts and cleared in its completion handler. CanOk and
        /// StateProp both read it.
        /// </summary>
        private bool processing;

        #endregion

        #region 初期化

        /// <summary>
        /// The year and month arrive as integers, so both texts parse and the first RefreshUser
        /// call can fill the list straight away.
        /// </summary>
        public ExcelHakenViewModel(int year, int month)
        {
            _year = year.ToString();
            _month = month.ToString();
            _dashin = "24";
            Renraku = "①　月末になりました。利用者の記録票回収や従事日報の事務所提出を宜しくお願いします。\r\n②　";
            TargetUser = new ObservableCollection<SelectUserModel>();
            _okCommand = new DelegateCommand(Ok, CanOk);

            RefreshUser();
        }

        private void RefreshUser()
        {
            // While any error is recorded, the year or month text may not parse. The list keeps
            // its previous contents instead of letting int.Parse throw.
            if (HasErrors)
                return;

            List<EnScheduledUser> r = SkdUtil.GetHelperEnScheduled(int.Parse(_year), int.Parse(_month));

            // Each reload replaces the whole list with one entry per scheduled helper, in the
            // order the query returns them.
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
                // The text is stored even when it is invalid, so the box keeps what was typed.
                // "abc" gets the numeric message, "123" gets the four-digit message, and only a
                // four-character integer removes the entry.
                if (!int.TryParse(value, out i))
                    errors["YearStr"] = "数字を入力してください。";
                else if (value.Length != 4)
                    errors["YearStr"] = "4桁である必要があります。";
                else errors.Remove("YearStr");

                // This comes after the error update, so RefreshUser sees the new state and skips
                // the reload when the year is invalid.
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
                // If the stored year does not parse, rollover is disabled and 13 or 0 falls
                // through to the range message.
                bool hasYear = int.TryParse(_year, out year);
                int month;
                // Months 13 and 0 roll into the neighbouring year. With year 2014, entering 13
                // gives 2015 and 1, and entering 0 gives 2013 and 12. YearStr is raised so the
                // view picks up the changed year.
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

        public string DashinStr
        {
            get
            {
                return _dashin;
            }
            set
            {
                if (_dashin == value)
                    return;
                _dashin = value;

                int i;
                // Only parsing is checked, so any integer clears the error, including zero or a
                // negative one. The helper list is not reloaded.
                if (!int.TryParse(value, out i))
                {
                    errors["DashinStr"] = "数字を入力してください。";
                    return;
                }

                errors.Remove("DashinStr");
            }
        }

        /// <summary>
        /// Free text that the export receives as separate lines. The constructor seeds it with a
        /// two-item notice.
        /// </summary>
        public string Renraku { get; set; }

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

        /// <summary>
        /// Setting processing and raising StateProp before RunWorkerAsync lets the view show the
        /// busy state. The completion handler undoes both and re-queries CanOk.
        /// </summary>
        private void Ok()
        {
            // 処理
            BackgroundWorker bw = new BackgroundWorker();
            bw.WorkerReportsProgress = true;
            bw.WorkerSupportsCancellation = true;
            // Runs on a worker thread and parses the text fields there, after CanOk has allowed
            // the command. Renraku loses trailing whitespace, has CRLF turned into LF and is split
            // on LF, so "a\r\nb\r\n" becomes the two lines a and b.
            bw.DoWork += (sender, e) => {
                //メインの非同期処理
                ExcelHakenUtil.DataToExcel(
                    int.Parse(_year), int.Parse(_month),
                    int.Parse(_dashin), Renraku.TrimEnd().Replace("\r\n", "\n").Split('\n'),
                    TargetUser.Select(n => n.User).ToArray()
                );
            };

            bw.RunWorkerCompleted += (sender, e) => {
                //GUIスレッド
                bw.Dispose();
                // An exception thrown in DoWork arrives here as e.Error instead of propagating. It
                // is shown in a message box, and the form is unlocked either way.
                if (e.Error != null)
                    MessageBox.Show("Error: " + e.Error.Message + " Line: " + e.Error.Source, "Error");

                GC.Collect();
                processing = false;
                this.RaisePropertyChanged("StateProp");
                _okCommand.RaiseCanExecuteChanged();
            };

            processing = true;
            this.RaisePropertyChanged("StateProp");
            bw.RunWorkerAsync();
        }

        public bool CanOk()
        {
            // A recorded validation error or a running export disables the command.
            return !HasErrors && !processing;
        }

        public bool StateProp { get { return processing; } }

        #endregion

        #endregion


    }
}
