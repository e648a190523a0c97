/*
 * Produces a left margin for a TreeViewItem that grows with its nesting depth: MarginLeft + Indent
 * × depth. With MarginLeft 5 and Indent 19, an item two levels deep gets a left margin of 43. A
 * value that is not a TreeViewItem gets a zero Thickness. Both settings default to 0 until set,
 * usually from XAML.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using WPFComponent.Extension;

namespace WPFComponent.Converter
{
    /// <summary>
    /// 根据树节点的层级深度计算左侧缩进
    /// </summary>
    [ValueConversion(typeof(TreeViewItem), typeof(Thickness))]
    public sealed class IndentConverter : IValueConverter
    {
        double _indent;
        public double Indent
        {
            get { return _indent; }
            set { _indent = value; }
        }

        double _marginLeft;
        public double MarginLeft
        {
            get { return _marginLeft; }
            set { _marginLeft = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            TreeViewItem item = value as TreeViewItem;
            if (item == null)
            {
                return new Thickness(0);
            }

            return new Thickness(MarginLeft + Indent * item.GetDepth(), 0, 0, 0);
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
