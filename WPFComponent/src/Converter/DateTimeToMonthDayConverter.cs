/*
 * A one-way WPF converter that formats a DateTime as two-digit month and day; 3 January becomes
 * "01-03". Any other value, including null, becomes an empty string. ConvertBack throws, so
 * bindings that write back cannot use it.
 */
using System;
using System.Windows.Data;

namespace WPFComponent.Converter
{
    public class DateTimeToMonthDayConverter : IValueConverter
    {
        /// <summary>
        /// 转化方式：年/月/日[2014/12/6] -> 月-日[12-06]
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string result = "";
            if (value is DateTime)
            {
                DateTime monthDay = (DateTime)value;
                result = monthDay.ToString("MM-dd");
            }
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
