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
            // HasFlag means a value with combined flags also checks every radio button whose flag
            // it contains. For a zero-valued member, HasFlag is always true.
            return ((Enum)value).HasFlag((Enum)parameter);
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
