/*
 * Shows an HTML print preview whose view model renders into the window's web browser once the
 * window has loaded.
 */
using System.Windows;
using SoldaLix.Common;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class PrintPreviewHtmlWindow : Window
    {
        public PrintPreviewHtmlWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Chaining to this() first makes sure webBrowser1 exists before it is handed to the view
        /// model.
        /// </summary>
        public PrintPreviewHtmlWindow(int year, int month, int[] ids, ViewMode viewMode, ViewType viewType)
            : this()
        {
            PrintPreviewHtmlViewModel viewModel = new PrintPreviewHtmlViewModel(year, month, ids, viewMode, viewType, webBrowser1);
            this.DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PrintPreviewHtmlViewModel viewModel = this.DataContext as PrintPreviewHtmlViewModel;
            // Windows made with the parameterless constructor have no such view model, so Loaded
            // then does nothing.
            if (viewModel != null)
            {
                viewModel.DoProcess();
            }
        }
    }
}
