/*
 * Title bar with a bindable Text property and a close button whose click is re-raised as a
 * bubbling routed event. Callers set the caption through Text or SetText and subscribe to
 * ClosebuttonClicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent.Playback
{
    /// <summary>
    /// TitleBar.xaml 的交互逻辑
    /// </summary>
    public partial class TitleBar
    {
        #region 构造
        public TitleBar()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Wraps the button click as CloseButtonClickedEvent, with the clicked button as
            // Source, and raises it from this control so it bubbles to ancestors.
            RoutedEventArgs rea = new RoutedEventArgs();
            rea.RoutedEvent = TitleBar.CloseButtonClickedEvent;
            rea.Source = sender;

            RaiseEvent(rea);
        }
        #endregion

        #region 声明

        #region 依赖属性
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// Defaults to an empty string, so the caption is blank until Text or SetText assigns one.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register("Text", typeof(string), typeof(TitleBar),
          new PropertyMetadata(""));
        #endregion

        #region 路由事件

        public event RoutedEventHandler ClosebuttonClicked
        {
            add { AddHandler(CloseButtonClickedEvent, value); }
            remove { RemoveHandler(CloseButtonClickedEvent, value); }
        }

        /// <summary>
        /// Registered with bubbling, so a containing window can handle the close click through
        /// AddHandler without a reference to this title bar.
        /// </summary>
        static RoutedEvent CloseButtonClickedEvent =
        EventManager.RegisterRoutedEvent("CloseButtonClick", RoutingStrategy.Bubble,
          typeof(RoutedEventHandler), typeof(TitleBar));
        #endregion

        #region 方法
        public void SetText(string text)
        {
            // Assigns through the dependency property, so any binding on Text sees the new
            // caption.
            Text = text;
        }

        #endregion

        #endregion
    }
}
