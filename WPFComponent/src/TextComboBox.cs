/*
 * An editable combo box. The DataSources change callback copies the new value into ItemsSource,
 * and each item shows its Name member. After the base handling, every selection change raises the
 * bubbling Select_Item routed event, so an enclosing element can react without holding a reference
 * to this box.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent
{
    /// <summary>
    /// ListView 单元格中的可输入下拉框。选中项改变时发出 Select_Item_Event
    /// </summary>
    public class TextComboBox : System.Windows.Controls.ComboBox
    {
        public static readonly RoutedEvent Select_Item_Event = EventManager.RegisterRoutedEvent("Select_Item",
            RoutingStrategy.Bubble, typeof(SelectItemDelegate), typeof(TextComboBox));

        /// <summary>
        /// 下拉项，显示各项的 Name
        /// </summary>
        public static readonly DependencyProperty DataSourcesProperty = DependencyProperty.Register("DataSources",
            typeof(IEnumerable), typeof(TextComboBox), new PropertyMetadata(null, OnDataSourcesChanged));

        public TextComboBox()
        {
            // The event fires for any selection change, including one to no selection, so handlers
            // should check SelectedItem for null.
            IsEditable = true;
            DisplayMemberPath = "Name";
        }

        public IEnumerable DataSources
        {
            get { return (IEnumerable)GetValue(DataSourcesProperty); }
            set { SetValue(DataSourcesProperty, value); }
        }

        /// <summary>
        /// Setting DataSources to null also sets ItemsSource to null, which empties the list.
        /// </summary>
        private static void OnDataSourcesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((TextComboBox)d).ItemsSource = e.NewValue as IEnumerable;
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new RoutedEventArgs(Select_Item_Event, this));
        }

        public void HideComboBox()
        {
            // Closes the drop-down without changing the selection or the typed text.
            IsDropDownOpen = false;
        }
    }
}
