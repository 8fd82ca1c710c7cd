using System;
using System.Windows.Data;

namespace SoldaLix.Common
{
    /// <summary>
    /// ラジオボタンで Enum とバインドするためのコンバータ
    /// </summary>
    class EnumToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // Only the radio button of the current value is checked.
            return value.Equals(parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            // An unchecked button does not write back, so only the newly checked one sets the
            // source.
            return value.Equals(true) ? parameter : Binding.DoNothing;
        }
    }

}
