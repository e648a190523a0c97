/*
 * Wraps each string of an ObservableCollection<string> in a new ComboBoxItem and returns a new
 * collection of them. The type test is exact, so a subclass or any other list yields an empty
 * collection. The result is not connected to the source, so strings added later do not appear in
 * it.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;

namespace WPFComponent.Converter
{
    public class StrListToCmbItemListConverter : IValueConverter
    {
        // 将 ObservableCollection<string> 转换为 ObservableCollection<ComboBoxItem>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            ObservableCollection<ComboBoxItem> itemList = new ObservableCollection<ComboBoxItem>();

            if (value != null && value.GetType() == typeof(ObservableCollection<string>))
            {
                ObservableCollection<string> strList = value as ObservableCollection<string>;
                foreach (string item in strList)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = item;
                    itemList.Add(comboBoxItem);
                }
            }

            return itemList;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
