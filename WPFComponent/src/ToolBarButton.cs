/*
 * Makes a button take its state pictures and text colors from the nearest ToolBar ancestor and
 * hand its clicks to that toolbar. The work happens on Loaded, when the visual tree can be
 * searched, and a flag makes it happen only once.
 */
using System.Windows;
using System.Windows.Data;
using WPFComponent.Common;

namespace WPFComponent
{
    public class ToolBarButton : Button
    {
        /// <summary>
        /// Stays true until an ancestor toolbar has been found, so a Loaded with no toolbar leaves
        /// the setup to a later Loaded.
        /// </summary>
        private bool _IsInitStart = true;
        private object _toolBarObject = null;
        private ToolBar _toolBar = null;

        public ToolBarButton()
        {
            Loaded += new RoutedEventHandler(ToolBarButton_Loaded);
        }

        void ToolBarButton_Loaded(object sender, RoutedEventArgs e)
        {
            _toolBarObject = Utility.FindAncestorAsObject<ToolBar>(this);
            if (_toolBarObject != null)
            {
                // Loaded can fire again when the button re-enters the tree; the flag keeps the
                // bindings from being rebuilt and Click from being subscribed twice.
                if (_IsInitStart)
                {
                    _IsInitStart = false;
                    _toolBar = _toolBarObject as ToolBar;
                    //背景图片单向绑定
                    BindingFromParent(Button.NormalPictureProperty, "NormalButtonPicture");
                    BindingFromParent(Button.HighLightPictureProperty, "HighLightButtonPicture");
                    BindingFromParent(Button.PressedPictureProperty, "PressedButtonPicture");
                    BindingFromParent(Button.FocusedPictureProperty, "FocusedButtonPicture");
                    BindingFromParent(Button.DisabledPictureProperty, "DisabledButtonPicture");

                    //文本颜色单向绑定
                    BindingFromParent(Button.NormalTextColorProperty, "NormalTextColor");
                    BindingFromParent(Button.HighLightTextColorProperty, "HighLightTextColor");
                    BindingFromParent(Button.PressedTextColorProperty, "PressedTextColor");
                    BindingFromParent(Button.DisabledTextColorProperty, "DisabledTextColor");

                    //点击事件代理
                    this.Click += new RoutedEventHandler(_toolBar.Button_Click);
                }
            }
        }

        /// <summary>
        /// Builds a one-way binding from the toolbar property named parentPropName to the given
        /// property, replacing the Button default. If the toolbar has no such property, WPF only
        /// reports a binding error and throws no exception.
        /// </summary>
        private void BindingFromParent(DependencyProperty property, string parentPropName)
        {
            Binding bind = new Binding();
            bind.Source = _toolBarObject;
            bind.Path = new PropertyPath(parentPropName);
            bind.Mode = BindingMode.OneWay;

            this.SetBinding(property, bind);
        }
    }
}
