/*
 * Sets up a window whose view model starts at the current year and month and reads the selections
 * of four list boxes.
 */
using System;
using System.Windows;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class ExcelWeeklyWindow : Window
    {
        public ExcelWeeklyWindow()
        {
            InitializeComponent();
            DateTime now = DateTime.Now;
            ExcelWeeklyViewModel viewModel = new ExcelWeeklyViewModel(now.Year, now.Month);
            // These are the list boxes' own SelectedItems collections, so the view model sees the
            // selection at the time it reads them.
            viewModel.SelectedAllList = listBox1.SelectedItems;
            viewModel.SelectedPreList = listBox2.SelectedItems;
            viewModel.SelectedExcludeList = listBox3.SelectedItems;
            viewModel.SelectedTimeSpList = listBox4.SelectedItems;
            this.DataContext = viewModel;
        }
    }
}
