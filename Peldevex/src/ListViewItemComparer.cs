/*
 * Orders ListView rows by the text of one subitem column, which is read as a string, an integer, a
 * date or its first run of digits. Assigning Column its current value flips ascending and
 * descending, while a new column keeps the current order. Compare picks the mode, compares the two
 * texts, then applies Order.
 */
namespace Peldevex
{
    internal class ListViewItemComparer : System.Collections.IComparer
    {
        private int _column;
        public int Column
        {
            get { return _column; }
            set
            {
                // Example: with Column 2 and Ascending, setting Column to 2 gives Descending, and
                // then setting it to 3 stays Descending; None never changes here.
                if (_column == value)
                {
                    if (Order == System.Windows.Forms.SortOrder.Ascending)
                        Order = System.Windows.Forms.SortOrder.Descending;
                    else if (Order == System.Windows.Forms.SortOrder.Descending)
                        Order = System.Windows.Forms.SortOrder.Ascending;
                }
                _column = value;
            }
        }
        public System.Windows.Forms.SortOrder Order { get; set; }
        public ComparerMode Mode { get; set; }
        public ComparerMode[] ColumnModes { get; set; }

        /// <summary>
        /// Matches the first run of digits in a text, used only by ExtInteger.
        /// </summary>
        private System.Text.RegularExpressions.Regex _regex = new System.Text.RegularExpressions.Regex(@"\d+");

        public enum ComparerMode
        {
            None, String, Integer, DateTime, ExtInteger
        }

        public ListViewItemComparer(int col, System.Windows.Forms.SortOrder ord, ComparerMode cmod)
        {
            // Writing the field directly skips the toggle in the Column setter.
            _column = col;
            Order = ord;
            Mode = cmod;
        }
        public ListViewItemComparer()
        {
            _column = 0;
            Order = System.Windows.Forms.SortOrder.Ascending;
            Mode = ComparerMode.String;
        }

        public int Compare(object x, object y)
        {
            int r = 0;
            System.Windows.Forms.ListViewItem lx = (System.Windows.Forms.ListViewItem)x;
            System.Windows.Forms.ListViewItem ly = (System.Windows.Forms.ListViewItem)y;

            // A per-column mode overrides Mode when the array covers this column, and the override
            // applies to this comparison only.
            ComparerMode mode = Mode;
            if (ColumnModes != null && ColumnModes.Length > _column) mode = ColumnModes[_column];

            // For None, r stays 0, so every pair counts as equal before Order is applied.
            switch (mode)
            {
                case ComparerMode.String:
                    r = string.Compare(lx.SubItems[_column].Text, ly.SubItems[_column].Text);
                    break;

                case ComparerMode.Integer:
                    // The sign of the difference orders rows numerically: "10" versus "3" gives 7,
                    // where String mode puts "10" first.
                    r = int.Parse(lx.SubItems[_column].Text) - int.Parse(ly.SubItems[_column].Text);
                    break;

                case ComparerMode.DateTime:
                    r = System.DateTime.Compare(
                        System.DateTime.Parse(lx.SubItems[_column].Text),
                        System.DateTime.Parse(ly.SubItems[_column].Text));
                    break;

                // Example: "file12" versus "file9" gives 12 - 9 = 3; if either text has no digits,
                // r stays 0.
                case ComparerMode.ExtInteger:
                    System.Text.RegularExpressions.Match m1 = _regex.Match(lx.SubItems[_column].Text);
                    System.Text.RegularExpressions.Match m2 = _regex.Match(ly.SubItems[_column].Text);
                    if (m1.Success && m2.Success)
                        r = int.Parse(m1.Value) - int.Parse(m2.Value);
                    break;
            }

            if (Order == System.Windows.Forms.SortOrder.Descending) r = -r;
            else if (Order == System.Windows.Forms.SortOrder.None) r = 0;
            return r;
        }
    }
}
