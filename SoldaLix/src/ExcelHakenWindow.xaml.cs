/*
 * Opens a window bound to an ExcelHakenViewModel for the current year and month.
 */
using System;
using System.Windows;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class ExcelHakenWindow : Window
    {
        public ExcelHakenWindow()
        {
            InitializeComponent();
            // Now is read once so year and month come from one instant.
            DateTime now = DateTime.Now;
            ExcelHakenViewModel viewModel = new ExcelHakenViewModel(now.Year, now.Month);
            this.DataContext = viewModel;
        }
    }
}
