/*
 * Opens a window bound to an ExcelSalaryViewModel for the current year and month.
 */
using System;
using System.Windows;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class ExcelSalaryWindow : Window
    {
        public ExcelSalaryWindow()
        {
            InitializeComponent();
            // Now is read once so year and month come from one instant.
            DateTime now = DateTime.Now;
            ExcelSalaryViewModel viewModel = new ExcelSalaryViewModel(now.Year, now.Month);
            this.DataContext = viewModel;
        }
    }
}
