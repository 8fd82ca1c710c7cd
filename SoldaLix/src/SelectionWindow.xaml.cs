/*
 * Shows the print targets for the current year and month and lets the user sort them by clicking
 * column headers. The constructor takes the default collection view of the view model's
 * TargetPrintCollection and hands that same view to the view model as SortedCollection, so the
 * view model sees any sorting applied here. A header click sets the direction, puts the arrow
 * template on the clicked header and removes it from the previous one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using SynoTec.Util;
using SoldaLix.Common;
using SoldaLix.ViewModel;
using System;
using System.ComponentModel;
using System.Windows.Markup;

namespace SoldaLix
{
    /// <summary>
    /// SelectionWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SelectionWindow : Window
    {
        /// <summary>
        /// These remember the last sorted header and its direction, so a second click on the same
        /// header reverses the order.
        /// </summary>
        GridViewColumnHeader _lastHeaderClicked = null;
        ListSortDirection _lastDirection = ListSortDirection.Ascending;
        ICollectionView _viewSource;

        public SelectionWindow()
        {
            InitializeComponent();

            DateTime now = DateTime.Now;
            SelectionViewModel svm = new SelectionViewModel(now.Year, now.Month);
            _viewSource = CollectionViewSource.GetDefaultView(svm.TargetPrintCollection);
            svm.SortedCollection = _viewSource;
            DataContext = svm;
        }

        private void listView1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Shows the total number of rows and how many of them are selected.
            statusText.Text = string.Format("{0}件中 - {1}件選択", listView1.Items.Count, listView1.SelectedItems.Count);
        }

        private void GridViewColumnHeaderClickedHandler(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            // Padding headers and columns without a DisplayMemberBinding have no property path to
            // sort by, so they are ignored.
            if (headerClicked == null || headerClicked.Role == GridViewColumnHeaderRole.Padding ||
                headerClicked.Column.DisplayMemberBinding == null)
            {
                return;
            }

            ListSortDirection direction = ListSortDirection.Ascending;
            // A different header always starts ascending. The same header flips from ascending to
            // descending and from descending back to ascending.
            if (headerClicked == _lastHeaderClicked && _lastDirection == ListSortDirection.Ascending)
            {
                direction = ListSortDirection.Descending;
            }

            // The binding path of the column's DisplayMemberBinding is used as the sort property
            // name.
            string bind = ((Binding)headerClicked.Column.DisplayMemberBinding).Path.Path;
            Sort(bind, direction);

            if (direction == ListSortDirection.Ascending)
            {
                headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowUp"] as DataTemplate;
            }
            else
            {
                headerClicked.Column.HeaderTemplate = Resources["HeaderTemplateArrowDown"] as DataTemplate;
            }

            if (_lastHeaderClicked != null && _lastHeaderClicked != headerClicked)
            {
                _lastHeaderClicked.Column.HeaderTemplate = null;
            }

            _lastHeaderClicked = headerClicked;
            _lastDirection = direction;
        }

        private void Sort(string sortBy, ListSortDirection direction)
        {
            SortDescription sd = new SortDescription(sortBy, direction);
            // Clearing first leaves a single sort key, so the order from the previously clicked
            // column is dropped.
            _viewSource.SortDescriptions.Clear();
            _viewSource.SortDescriptions.Add(sd);
            _viewSource.Refresh();
        }
    }
}
