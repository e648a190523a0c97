/*
 * Delegates with the same (object, RoutedEventArgs) shape as routed event handlers, so a method
 * written for a routed event can also be assigned to them.
 */
using System.Windows;

namespace WPFComponent
{
    public delegate void BorderButtonClickedDelegate(object sender, RoutedEventArgs e);
    public delegate void ButtonClickDele(object sender, RoutedEventArgs e);
    public delegate void CheckItemsClickDelegate(object sender, RoutedEventArgs e);
    public delegate void Item_Selected_Delegate(object sender, RoutedEventArgs e);
    public delegate void SelectItemDelegate(object sender, RoutedEventArgs e);
}
