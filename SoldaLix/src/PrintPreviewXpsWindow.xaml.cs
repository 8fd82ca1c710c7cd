/*
 * Hosts a print preview in an XPS document viewer. The parameterized constructor runs the
 * parameterless one first, so documentViewer1 exists before it is handed to a new
 * PrintPreviewXpsViewModel that becomes the DataContext. When the window has loaded, DoProcess
 * runs on that view model. A window built with the parameterless constructor has no such view
 * model, and Loaded does nothing.
 */
using SynoTec;
using SynoTec.Model;
using SynoTec.Model.User;
using SynoTec.Util;
using SoldaLix.ViewModel;
using SoldaLix.Util;
using System.Windows;
using System.Windows.Controls;
using SoldaLix.Common;

namespace SoldaLix
{
    /// <summary>
    /// PrintPreviewXpsWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class PrintPreviewXpsWindow : Window
    {
        public PrintPreviewXpsWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Year, month, ids and the view settings go unchanged to the view model along with the
        /// viewer.
        /// </summary>
        public PrintPreviewXpsWindow(int year, int month, int[] ids, ViewMode viewMode, ViewType viewType)
            : this()
        {
            PrintPreviewXpsViewModel viewModel = new PrintPreviewXpsViewModel(year, 
                                                                                month, 
                                                                                ids, 
                                                                                viewMode,
                                                                                viewType,
                                                                                documentViewer1);
            DataContext = viewModel;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            PrintPreviewXpsViewModel vm = DataContext as PrintPreviewXpsViewModel;

            if (vm != null)
            {
                vm.DoProcess();
            }
        }
    }
}
