using System.ComponentModel;

namespace SoldaLix.ViewModel
{
    /// <summary>
    /// One row of the print selection list. Id is a user id in the monthly mode and a yyyymmdd
    /// date in the daily mode.
    /// </summary>
    class TargetPrintData : INotifyPropertyChanged
    {
        private bool _isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public int Id { get; set; }
        public string Column1 { get; set; }
        public string Column2 { get; set; }
        public string Column3 { get; set; }
        public int Total { get; set; }

        /// <summary>
        /// Raises a change, so the check-all command shows in the list.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected == value)
                    return;
                _isSelected = value;
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("IsSelected"));
                }
            }
        }
    }
}
