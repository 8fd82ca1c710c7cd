/*
 * Sets up a window whose view model starts at the current year and month and reads the selections
 * of four list boxes.
 */
using System;
using System.Windows;
using SoldaLix.ViewModel;

namespace SoldaLix
{
    public partial class ExcelDailyWindow : Window
    {
        public ExcelDailyWindow()
        {
            InitializeComponent();
            DateTime now = DateTime.Now;
            ExcelDailyViewModel viewModel = new ExcelDailyViewModel(now.Year, now.Month);
            // These are the list boxes' own SelectedItems collections, so the view model reads
            // whatever is selected when it uses them.
            viewModel.SelectedAllList = listBox1.SelectedItems;
            viewModel.SelectedPreList = listBox2.SelectedItems;
            viewModel.SelectedExcludeList = listBox3.SelectedItems;
            viewModel.SelectedCoreList = listBox4.SelectedItems;
            this.DataContext = viewModel;
        }
    }
}
