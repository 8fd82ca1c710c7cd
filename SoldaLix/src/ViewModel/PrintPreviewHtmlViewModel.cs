/*
 * Drives an HTML print preview of schedules shown in a WebBrowser. DoProcess picks a builder for
 * the daily list or for the monthly calendar of one or several people. A BackgroundWorker then
 * runs the builder's Create, and the browser loads the builder's output HTML afterwards. Display
 * toggles write through to the shared SkdBuilder.PrintSettings and rebuild, while font size and
 * divide line changes only refill a CSS template and reload the page. _isProcessing blocks the
 * print preview command from construction, and again from each build, until the browser reports
 * that a page has loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using SynoTec;
using SynoTec.Util;
using SoldaLix.Common;

namespace SoldaLix.ViewModel
{
    internal class PrintPreviewHtmlViewModel : ViewModelBase
    {
        #region フィールド

        readonly DelegateCommand _printPreviewCommand;
        readonly WebBrowser _webBrowser;

        /// <summary>
        /// Last address handed to the browser; Navigate keeps it when no builder exists yet.
        /// </summary>
        Uri _uri;
        /// <summary>
        /// Starts true so the preview command stays disabled until the first page load finishes; it
        /// is set again by each build and cleared only in the LoadCompleted handler.
        /// </summary>
        bool _isProcessing = true;

        /// <summary>
        /// Builder for the current view. DoProcess replaces it on each call, and it is null until
        /// the first call, which is why the display setters rebuild only once it exists.
        /// </summary>
        SkdBuilder _skdBuilder;

        #region BackgroundWorker

        BackgroundWorker _backgroundWorker;
        /// <summary>
        /// Set when a rebuild is requested while the worker is busy; the completed handler consumes
        /// it and restarts the worker instead of acting on the finished run.
        /// </summary>
        bool _rebuildPending;

        #endregion

        #region WebBrowser

        /// <summary>
        /// Template stylesheet, relative to the working directory, whose %%...%% placeholders are
        /// replaced from _cssParams to write _outputCssName.
        /// </summary>
        string _inputCssName;
        string _outputCssName;
        /// <summary>
        /// Placeholder-to-value map passed to PrtUtil.MakeFilledFile. The font size entries start
        /// from the saved print settings, while %%SCD_DIVIDE_LINE%% is added only when
        /// UseDivideLine changes.
        /// </summary>
        Dictionary<string, string> _cssParams;

        #endregion

        #region 印刷パラメータ

        int _year;
        int _month;
        /// <summary>
        /// In the monthly modes these are person ids; in the daily mode DoProcess passes them as
        /// the ymds argument of the daily builder.
        /// </summary>
        int[] _ids;

        ViewMode _viewMode;
        ViewType _viewType;

        bool _displayServiceHours;
        bool _displayServiceType;
        bool _displayBeforeMemo;
        bool _displayFreeMemo;
        bool _displayServiceTotal;

        string _scheduleFontSize;
        string _freeMemoFontSize;

        bool _usePrintTemplate;
        bool _moveUpSixthWeek;
        bool _useDivideLine;

        #endregion

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Copies the saved print settings so each property starts from them, and wires the worker
        /// and browser events; nothing is built until DoProcess is called.
        /// </summary>
        public PrintPreviewHtmlViewModel(int year, int month, int[] ids, ViewMode viewMode, ViewType viewType, WebBrowser wb)
        {
            _year = year;
            _month = month;
            _ids = ids;

            _viewMode = viewMode;
            _viewType = viewType;

            _inputCssName = @"template\styles.tpl.css";
            _outputCssName = Path.Combine(PrtUtil.PERSONAL_DIR, @"selrodor\peldevex\styles.css");

            _cssParams = new Dictionary<string, string>();
            _cssParams["%%DAY_CEL_HEIGHT%%"] = SkdBuilder.PrintSettings.DayCellHeight;
            _cssParams["%%SCD_FONT_SIZE%%"] = SkdBuilder.PrintSettings.ScheduleFontSize;
            _cssParams["%%MEMO_FONT_SIZE%%"] = SkdBuilder.PrintSettings.FreeMemoFontSize;

            _displayServiceHours = SkdBuilder.PrintSettings.DisplayServiceHours;
            _displayServiceType = SkdBuilder.PrintSettings.DisplayServiceType;
            _displayBeforeMemo = SkdBuilder.PrintSettings.DisplayBeforeMemo;
            _displayFreeMemo = SkdBuilder.PrintSettings.DisplayFreeMemo;
            _displayServiceTotal = SkdBuilder.PrintSettings.DisplayServiceTotal;

            _scheduleFontSize = SkdBuilder.PrintSettings.ScheduleFontSize;
            _freeMemoFontSize = SkdBuilder.PrintSettings.FreeMemoFontSize;

            _moveUpSixthWeek = SkdBuilder.PrintSettings.MoveUpSixthWeek;
            // The setting is stored as a number, and only 1 counts as on.
            _useDivideLine = (SkdBuilder.PrintSettings.ScheduleDivideLine == 1);

            //コマンドの作成
            _printPreviewCommand = new DelegateCommand(PrintPreview, CanPrintPreview);

            //BackgroundWorker
            _backgroundWorker = new BackgroundWorker();
            _backgroundWorker.WorkerReportsProgress = true;
            _backgroundWorker.WorkerSupportsCancellation = true;
            // Runs on a worker thread and reads _skdBuilder, which DoProcess replaces before each
            // start.
            _backgroundWorker.DoWork += (sender, e) =>
                {
                    // A false result from Create becomes an exception, so it reaches the completed
                    // handler as e.Error.
                    if (!_skdBuilder.Create(_backgroundWorker))
                    {
                        throw new Exception();
                    }

                    // Checked only after Create returns, so a cancelled build runs to its end
                    // unless Create stops early on its own.
                    if (_backgroundWorker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }

                    e.Result = true;
                };
            _backgroundWorker.RunWorkerCompleted += (sender, e) =>
                {
                    // A pending rebuild wins over any outcome of the finished run, including an
                    // error. The restarted run uses whatever builder DoProcess stored last, so
                    // several changes made while busy collapse into one rebuild.
                    if (_rebuildPending)
                    {
                        _rebuildPending = false;
                        _backgroundWorker.RunWorkerAsync();
                        return;
                    }

                    // Error and Cancelled are tested before e.Result is read, because reading
                    // Result after a failed or cancelled run throws.
                    if (e.Error != null)
                    {
                        MessageBox.Show("ファイルの生成に失敗しました", "エラー");
                        return;
                    }

                    if (!e.Cancelled)
                    {
                        if ((bool)e.Result)
                        {
                            Navigate();
                        }
                        else
                        {
                            _webBrowser.Navigate("about:blank");
                        }
                    }
                };

            //プレビュー画面
            _webBrowser = wb;
            // Fires for every page load, including the reloads after a stylesheet change, so each
            // of them re-enables printing.
            wb.LoadCompleted += (s, e) =>
                {
                    _isProcessing = false;

                    // Makes the command query CanPrintPreview again, which now returns true unless
                    // there are validation errors.
                    _printPreviewCommand.RaiseCanExecuteChanged();
                };
        }

        #endregion

        #region プロパティ

        #region 表示設定

        /// <summary>
        /// 時間欄
        /// </summary>
        public bool DisplayServiceHours
        {
            get
            {
                return _displayServiceHours;
            }
            // Writes the change to the shared print settings so later previews start from it. It
            // then rebuilds, but only if a preview has already been built.
            set
            {
                if (_displayServiceHours != value)
                {
                    _displayServiceHours = value;
                    SkdBuilder.PrintSettings.DisplayServiceHours = _displayServiceHours;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        /// <summary>
        /// サービス内容欄
        /// </summary>
        public bool DisplayServiceType
        {
            get
            {
                return _displayServiceType;
            }
            // Same write-through and conditional rebuild as DisplayServiceHours.
            set
            {
                if (_displayServiceType != value)
                {
                    _displayServiceType = value;
                    SkdBuilder.PrintSettings.DisplayServiceType = _displayServiceType;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        /// <summary>
        /// 事前備考欄
        /// </summary>
        public bool DisplayBeforeMemo
        {
            get
            {
                return _displayBeforeMemo;
            }
            // Same write-through and conditional rebuild as DisplayServiceHours.
            set
            {
                if (_displayBeforeMemo != value)
                {
                    _displayBeforeMemo = value;
                    SkdBuilder.PrintSettings.DisplayBeforeMemo = _displayBeforeMemo;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        /// <summary>
        /// フリー備考欄
        /// </summary>
        public bool DisplayFreeMemo
        {
            get
            {
                return _displayFreeMemo;
            }
            // Same write-through and conditional rebuild as DisplayServiceHours.
            set
            {
                if (_displayFreeMemo != value)
                {
                    _displayFreeMemo = value;
                    SkdBuilder.PrintSettings.DisplayFreeMemo = _displayFreeMemo;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        /// <summary>
        /// 集計欄
        /// </summary>
        public bool DisplayServiceTotal
        {
            get
            {
                return _displayServiceTotal;
            }
            // Same write-through and conditional rebuild as DisplayServiceHours.
            set
            {
                if (_displayServiceTotal != value)
                {
                    _displayServiceTotal = value;
                    SkdBuilder.PrintSettings.DisplayServiceTotal = _displayServiceTotal;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        #endregion

        #region フォント設定

        /// <summary>
        /// 予定欄
        /// </summary>
        public string ScheduleFontSize
        {
            get
            {
                return _scheduleFontSize;
            }
            // Does not rebuild the HTML. It rewrites the stylesheet from the template with the new
            // size and reloads the current page, and it does not write the value back to
            // PrintSettings.
            set
            {
                if (_scheduleFontSize != value)
                {
                    _scheduleFontSize = value;
                    _cssParams["%%SCD_FONT_SIZE%%"] = _scheduleFontSize;

                    PrtUtil.MakeFilledFile(_inputCssName, _outputCssName, _cssParams);

                    Navigate();
                }
            }
        }

        /// <summary>
        /// フリー備考欄
        /// </summary>
        public string FreeMemoFontSize
        {
            get
            {
                return _freeMemoFontSize;
            }
            // Same stylesheet-only update as ScheduleFontSize, applied to the memo font size
            // placeholder.
            set
            {
                if (_freeMemoFontSize != value)
                {
                    _freeMemoFontSize = value;
                    _cssParams["%%MEMO_FONT_SIZE%%"] = _freeMemoFontSize;

                    PrtUtil.MakeFilledFile(_inputCssName, _outputCssName, _cssParams);

                    Navigate();
                }
            }
        }

        #endregion

        /// <summary>
        /// 印刷プレビュー
        /// </summary>
        public bool UsePrintTemplate
        {
            get
            {
                return _usePrintTemplate;
            }
            // Turning the flag on writes the print template via PrtUtil.MakePrintTemplate. Turning
            // it off only clears the flag, after which PrintPreview passes no template.
            set
            {
                if (_usePrintTemplate != value)
                {
                    _usePrintTemplate = value;

                    if (_usePrintTemplate)
                    {
                        PrtUtil.MakePrintTemplate();
                    }
                }
            }
        }

        /// <summary>
        /// 6週目の日付のセルを上に寄せるか
        /// </summary>
        public bool MoveUpSixthWeek
        {
            get
            {
                return _moveUpSixthWeek;
            }
            // Rebuilds because the monthly DoProcess paths read this flag to decide whether to run
            // ShortWeek; it is not saved to PrintSettings.
            set
            {
                if (_moveUpSixthWeek != value)
                {
                    _moveUpSixthWeek = value;

                    if (_skdBuilder != null)
                    {
                        DoProcess();
                    }
                }
            }
        }

        /// <summary>
        /// 利用者の予定欄に線を引く
        /// </summary>
        public bool UseDivideLine
        {
            get
            {
                return _useDivideLine;
            }
            // Passed to the stylesheet as "1" or "0" instead of rebuilding, and the page is
            // reloaded to show it.
            set
            {
                if (_useDivideLine != value)
                {
                    _useDivideLine = value;

                    if (_useDivideLine)
                    {
                        _cssParams["%%SCD_DIVIDE_LINE%%"] = "1";
                    }
                    else
                    {
                        _cssParams["%%SCD_DIVIDE_LINE%%"] = "0";
                    }

                    PrtUtil.MakeFilledFile(_inputCssName, _outputCssName, _cssParams);

                    Navigate();
                }
            }
        }

        #endregion

        #region コマンド

        #region 印刷プレビュー

        /// <summary>
        /// 印刷プレビューコマンド
        /// </summary>
        public ICommand PrintPreviewCommand
        {
            get
            {
                return _printPreviewCommand;
            }
        }

        /// <summary>
        /// 印刷プレビューを起動します
        /// </summary>
        public void PrintPreview()
        {
            // Does nothing while a build or page load is in progress. Otherwise it asks the loaded
            // document's service provider for the IWebBrowser2 behind the control and runs the
            // browser's print preview command, passing PrtUtil.PRINT_TEMPLATE as the command input
            // when the template option is on.
            if (_isProcessing)
            {
                return;
            }

            //参照用オブジェクト
            object Nothing = new object();

            // The Document property is the COM document of the loaded page, so this cast needs a
            // loaded page, which _isProcessing being false implies.
            Win32.IServiceProvider helper = ((Win32.IServiceProvider)_webBrowser.Document);
            Guid serviceGuid = Win32.SID_IWebBrowserApp;
            Guid iid = Win32.SID_IWebBrowser2;

            Win32.IWebBrowser2 wb = (Win32.IWebBrowser2)helper.QueryService(ref serviceGuid, ref iid);

            object options;
            if (_usePrintTemplate)
            {
                options = PrtUtil.PRINT_TEMPLATE;
            }
            else
            {
                // An empty object stands for "no template".
                options = new object();
            }

            //印刷プレビューの起動
            wb.ExecWB(Win32.OLECMDID.OLECMDID_PRINTPREVIEW, Win32.OLECMDEXECOPT.OLECMDEXECOPT_DODEFAULT, ref options, ref Nothing);
        }

        /// <summary>
        /// 印刷プレビューを起動できるか
        /// </summary>
        /// <returns></returns>
        public bool CanPrintPreview()
        {
            return !base.HasErrors && !_isProcessing;
        }

        #endregion

        #endregion

        #region 印刷プレビュー実行時の処理

        #region DoProcess

        /// <summary>
        /// 印刷プレビュー実行時の処理
        /// </summary>
        public void DoProcess()
        {
            // With no ids there is nothing to show, so no builder is made and the previous preview
            // stays.
            if (_ids.Length == 0)
            {
                return;
            }

            // The daily mode ignores how many ids there are; the monthly modes use the
            // single-person builder for exactly one id and the multi-person builder otherwise.
            if (_viewMode == ViewMode.Daily)
            {
                if (_viewType == ViewType.Riyou)
                {
                    DoProcessDailyList(_ids, SkdUtil.GetRiyouDailyList(_year, _month, false), SkdUtil.ModeFlag.Riyou);
                }
                else
                {
                    DoProcessDailyList(_ids, SkdUtil.GetHelperDailyList(_year, _month, false), SkdUtil.ModeFlag.Helper);
                }
            }
            else if (_ids.Length == 1)
            {
                //個人
                if (_viewType == ViewType.Riyou)
                {
                    DoProcessMonthly(_year, _month, _ids[0], SkdUtil.ModeFlag.Riyou);
                }
                else
                {
                    DoProcessMonthly(_year, _month, _ids[0], SkdUtil.ModeFlag.Helper);
                }
            }
            else
            {
                //複数人
                if (_viewType == ViewType.Riyou)
                {
                    DoProcessMonthlyMulti(_year, _month, _ids, SkdUtil.ModeFlag.Riyou);
                }
                else
                {
                    DoProcessMonthlyMulti(_year, _month, _ids, SkdUtil.ModeFlag.Helper);
                }
            }
        }

        /// <summary>
        /// Marks the view busy before starting. If a build is still running, it is cancelled and a
        /// new one is started with the replaced builder once it completes.
        /// </summary>
        void DoProcess_BP()
        {
            _isProcessing = true;

            if (!_backgroundWorker.IsBusy)
            {
                _backgroundWorker.RunWorkerAsync();
            }
            else
            {
                // Because the flag is set before CancelAsync, the completed handler sees it
                // whether the run ends cancelled, failed or finished.
                _rebuildPending = true;
                _backgroundWorker.CancelAsync();
            }
        }

        #endregion

        /// <summary>
        /// 日跨ぎ予定のリスト
        /// </summary>
        /// <param name="ymds"></param>
        /// <param name="dailyItems"></param>
        /// <param name="modeFlag"></param>
        void DoProcessDailyList(int[] ymds, List<DailyItem> dailyItems, SkdUtil.ModeFlag modeFlag)
        {
            // Daily lists get no no-data check and no ShortWeek pass.
            _skdBuilder = new SkdBuilder(ymds, dailyItems, 1, modeFlag);

            DoProcess_BP();
        }

        /// <summary>
        /// 月間予定（個人）
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="id"></param>
        /// <param name="modeFlag"></param>
        void DoProcessMonthly(int year, int month, int id, SkdUtil.ModeFlag modeFlag)
        {
            _skdBuilder = new SkdBuilder(year, month, id, 0, modeFlag);

            // A negative total means there is no data, so a message is shown and no build starts,
            // even though _skdBuilder already points to the new builder.
            if (_skdBuilder.GetTotalNumber() < 0)
            {
                //持ってくるデータがない場合
                MessageBox.Show("印刷用データがありません", "エラー");
                return;
            }

            if (_moveUpSixthWeek)
            {
                // ShortWeek edits the builder's MonthlyItems in place before Create runs on the
                // worker.
                ShortWeek(_skdBuilder.MonthlyItems);
            }

            DoProcess_BP();
        }

        /// <summary>
        /// 月間予定（複数人）
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="ids"></param>
        /// <param name="modeFlag"></param>
        void DoProcessMonthlyMulti(int year, int month, int[] ids, SkdUtil.ModeFlag modeFlag)
        {
            // Unlike the single-person path, this one has no no-data check.
            _skdBuilder = new SkdBuilder(year, month, ids, 0, modeFlag);

            if (_moveUpSixthWeek)
            {
                ShortWeek(_skdBuilder.MonthlyItems);
            }

            DoProcess_BP();
        }

        /// <summary>
        /// For each month that needs six calendar rows, folds the sixth row into the first row,
        /// leaving 35 cells. The cells run seven per row from Sunday, since DayOfWeek counts Sunday
        /// as 0, and day 0 marks an empty cell.
        /// </summary>
        void ShortWeek(List<MonthlyItem> monthlyList)
        {
            foreach (MonthlyItem monthlyItem in monthlyList)
            {
                int days = DateTime.DaysInMonth(monthlyItem.year, monthlyItem.month);
                DateTime tmpDate = new DateTime(monthlyItem.year, monthlyItem.month, 1);
                int firstDow = (int)tmpDate.DayOfWeek;

                // Counts week rows: a 31-day month starting Friday gives (31 + 5 + 6) / 7 = 6, and
                // one starting Thursday gives (31 + 4 + 6) / 7 = 41 / 7 = 5.
                if ((days + firstDow + 6) / 7 == 6)
                {
                    int destIndex = 35;
                    int srcIndex = 0;

                    while (destIndex < monthlyItem.items.Length)
                    {
                        if (monthlyItem.items[destIndex].day != 0)
                        {
                            // Cell 35 + k moves to cell k, in the same weekday column. For months
                            // of up to 31 days these cells land only on first-row blanks; with a
                            // Friday start, day 31 sits at index 35 and moves to index 0, where
                            // the row is empty before Friday.
                            monthlyItem.items[srcIndex] = monthlyItem.items[destIndex];
                        }

                        destIndex++;
                        srcIndex++;
                    }
                    // Keeps the first 35 cells, which are the five rows left after the move.
                    monthlyItem.items = monthlyItem.items.Take(35).ToArray();
                }
            }
        }

        #endregion

        #region WebBrowser の Navigate

        /// <summary>
        /// Navigate
        /// </summary>
        void Navigate()
        {
            // Without a builder, the browser navigates to the previous _uri again.
            if (_skdBuilder != null)
            {
                _uri = new Uri(_skdBuilder.OutputHtmlName);
            }
            _webBrowser.Navigate(_uri);
        }

        #endregion
    }
}
