/*
 * Negates a bool value, in the same way in both directions, so it works for two-way bindings. A
 * value that is not a bool, null included, converts to false rather than true.
 */
using System;
using System.Windows.Data;

namespace WPFComponent.Converter
{
    public class ReverseBoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = Reverse(value);
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool result = Reverse(value);
            return result;
        }

        private bool Reverse(object value)
        {
            bool result = false;

            if (value is bool)
            {
                result = (bool)value;
                result = !result;
            }

            return result;
        }
    }
}
