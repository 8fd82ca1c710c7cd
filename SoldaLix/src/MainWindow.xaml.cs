/*
 * Main window that sets a MainViewModel as its data context, makes sure a folder exists under the
 * user's documents folder, and opens a separate window for each report button.
 */
using System;
using System.IO;
using System.Windows;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            this.DataContext = new MainViewModel();
            // CreateDirectory also makes any missing parent folders and does nothing if the path
            // already exists, so it can run on every start.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "selrodor\\peldevex\\"));
        }

        private void btnWeekly_Click(object sender, RoutedEventArgs e)
        {
            ExcelWeeklyWindow window = new ExcelWeeklyWindow();
            // Show rather than ShowDialog, so each click opens another independent window and the
            // main window stays usable.
            window.Show();
        }

        private void btnDaily_Click(object sender, RoutedEventArgs e)
        {
            ExcelDailyWindow window = new ExcelDailyWindow();
            window.Show();
        }

        private void btnHaken_Click(object sender, RoutedEventArgs e)
        {
            ExcelHakenWindow window = new ExcelHakenWindow();
            window.Show();
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            SelectionWindow window = new SelectionWindow();
            window.Show();
        }

        private void btnSalary_Click(object sender, RoutedEventArgs e)
        {
            ExcelSalaryWindow window = new ExcelSalaryWindow();
            window.Show();
        }
    }
}
