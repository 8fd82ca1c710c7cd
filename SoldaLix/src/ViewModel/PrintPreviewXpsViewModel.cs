/*
 * Shows schedules as an XPS document in a DocumentViewer and prints it through the WPF print
 * dialog. DoProcess hands the stored year, month, ids and view settings to PrintUtil.MakeXpsView,
 * which fills the viewer. Every display toggle writes through to the shared
 * SkdBuilder.PrintSettings and calls DoProcess at once, on the caller's thread. PrintPreview
 * prints whatever document the viewer currently holds, so it relies on DoProcess having filled the
 * viewer first.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;
using SynoTec.Util;
using SoldaLix.Common;
using SoldaLix.Util;

namespace SoldaLix.ViewModel
{
    internal class PrintPreviewXpsViewModel : ViewModelBase
    {
        #region フィールド

        readonly DelegateCommand _printPreviewCommand;
        readonly DocumentViewer documentViewer1;

        int _year;
        int _month;
        int[] _ids;

        ViewMode _viewMode;
        ViewType _viewType;

        bool _displayServiceHours;
        bool _displayServiceType;
        bool _displayBeforeMemo;
        bool _displayFreeMemo;
        bool _displayServiceTotal;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// Only stores the parameters and copies the saved display settings; the viewer stays as it
        /// is until DoProcess runs.
        /// </summary>
        public PrintPreviewXpsViewModel(int year, int month, int[] ids, ViewMode viewMode, ViewType viewType, DocumentViewer documentViewer)
        {
            _year = year;
            _month = month;
            _ids = ids;

            _viewMode = viewMode;
            _viewType = viewType;

            _displayServiceHours = SkdBuilder.PrintSettings.DisplayServiceHours;
            _displayServiceType = SkdBuilder.PrintSettings.DisplayServiceType;
            _displayBeforeMemo = SkdBuilder.PrintSettings.DisplayBeforeMemo;
            _displayFreeMemo = SkdBuilder.PrintSettings.DisplayFreeMemo;
            _displayServiceTotal = SkdBuilder.PrintSettings.DisplayServiceTotal;

            //コマンドの作成
            _printPreviewCommand = new DelegateCommand(PrintPreview, CanPrintPreview);

            documentViewer1 = documentViewer;
        }

        #endregion

        #region プロパティ

        #region 表示設定

        public bool DisplayServiceHours
        {
            get
            {
                return _displayServiceHours;
            }
            // Unlike the HTML view, this rebuilds on every change, even before a first DoProcess,
            // because there is no builder to wait for.
            set
            {
                if (_displayServiceHours != value)
                {
                    _displayServiceHours = value;
                    SkdBuilder.PrintSettings.DisplayServiceHours = _displayServiceHours;

                    DoProcess();
                }
            }
        }

        public bool DisplayServiceType
        {
            get
            {
                return _displayServiceType;
            }
            // Same write-through and rebuild as DisplayServiceHours.
            set
            {
                if (_displayServiceType != value)
                {
                    _displayServiceType = value;
                    SkdBuilder.PrintSettings.DisplayServiceType = _displayServiceType;

                    DoProcess();
                }
            }
        }

        public bool DisplayBeforeMemo
        {
            get
            {
                return _displayBeforeMemo;
            }
            // Same write-through and rebuild as DisplayServiceHours.
            set
            {
                if (_displayBeforeMemo != value)
                {
                    _displayBeforeMemo = value;
                    SkdBuilder.PrintSettings.DisplayBeforeMemo = _displayBeforeMemo;

                    DoProcess();
                }
            }
        }

        public bool DisplayFreeMemo
        {
            get
            {
                return _displayFreeMemo;
            }
            // Same write-through and rebuild as DisplayServiceHours.
            set
            {
                if (_displayFreeMemo != value)
                {
                    _displayFreeMemo = value;
                    SkdBuilder.PrintSettings.DisplayFreeMemo = _displayFreeMemo;

                    DoProcess();
                }
            }
        }

        public bool DisplayServiceTotal
        {
            get
            {
                return _displayServiceTotal;
            }
            // Same write-through and rebuild as DisplayServiceHours.
            set
            {
                if (_displayServiceTotal != value)
                {
                    _displayServiceTotal = value;
                    SkdBuilder.PrintSettings.DisplayServiceTotal = _displayServiceTotal;

                    DoProcess();
                }
            }
        }

        #endregion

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
        /// 印刷ダイアログを表示して印刷します
        /// </summary>
        public void PrintPreview()
        {
            // The paginator is taken before the dialog opens. After OK, AdjustFlowDocumentToPage
            // receives the queue carrying the chosen ticket, and the job is sent with the
            // description "xpsdoc"; cancelling the dialog prints nothing.
            DocumentPaginator paginator = documentViewer1.Document.DocumentPaginator;

            var printDialog = new PrintDialog();
            // Lets the user choose a page range in the dialog.
            printDialog.UserPageRangeEnabled = true;
            // Landscape is set on the queue's ticket before the dialog opens, so the dialog starts
            // in landscape.
            printDialog.PrintQueue.UserPrintTicket.PageOrientation
                = System.Printing.PageOrientation.Landscape;

            bool? result = printDialog.ShowDialog();
            if ((result == true))
            {
                // The pages are sized for the printer, paper and orientation chosen in the dialog.
                printDialog.PrintQueue.UserPrintTicket = printDialog.PrintTicket;
                PrintUtil.AdjustFlowDocumentToPage(paginator, printDialog.PrintQueue);
                printDialog.PrintDocument(paginator, "xpsdoc");
            }
        }

        /// <summary>
        /// 印刷できるか
        /// </summary>
        /// <returns></returns>
        public bool CanPrintPreview()
        {
            // There is no busy state to check, since DoProcess finishes before returning.
            return !base.HasErrors;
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
            // Rebuilds the viewer's document on each call. The display flags are not passed here;
            // the setters only record them in SkdBuilder.PrintSettings before calling this.
            PrintUtil.MakeXpsView(documentViewer1, _year, _month, _ids, _viewMode, _viewType);
        }

        #endregion

        #endregion
    }
}
