/*
 * WPF Label subclass that loads its XAML, then applies the shared global font family on
 * construction.
 */
using System.Windows;
using WPFComponent.Common;


namespace WPFComponent
{
    /// <summary>
    /// Label.xaml 的交互逻辑
    /// </summary>
    public partial class Label : System.Windows.Controls.Label
    {
        public Label()
        {
            InitializeComponent();
            GlobalInfo.SetGlobalFontFamily(this);
        }

        
    }
}
