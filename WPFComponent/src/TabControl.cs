/*
 * Extends the WPF TabControl with twelve dependency properties that hold per-state looks: a tab
 * background brush, a close-button bitmap and a font color for each of normal, highlighted,
 * selected and disabled states. The static constructor registers every property through Utility
 * helpers, giving each a default image path or color, and the CLR wrappers only read and write
 * those stored values. Templates or styles can then bind to these properties to switch looks by
 * state.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using WPFComponent.Common;

namespace WPFComponent
{
    /// <summary>
    /// The class has no instance logic: all behavior comes from the base TabControl plus the
    /// dependency properties declared here.
    /// </summary>
    public class TabControl : System.Windows.Controls.TabControl
    {
        #region 资源路径属性

        #region TabItem图片资源

        /// <summary>
        /// The fields start as null and are assigned only in the static constructor, which may pass
        /// a static readonly field by ref; outside the static constructor that would not compile.
        /// </summary>
        public static readonly DependencyProperty NormalTabPictureProperty = null;
        public static readonly DependencyProperty HighLightTabPictureProperty = null;
        public static readonly DependencyProperty SelectedTabPictureProperty = null;
        public static readonly DependencyProperty DisabledTabPictureProperty = null;
        public static readonly DependencyProperty NormalClosePictureProperty = null;
        public static readonly DependencyProperty HighLightClosePictureProperty = null;
        public static readonly DependencyProperty SelectedClosePictureProperty = null;
        public static readonly DependencyProperty DisabledClosePictureProperty = null;
        /// <summary>
        /// Font colors are stored as SolidColorBrush rather than Color, so they can be assigned
        /// straight to brush-typed properties such as Foreground.
        /// </summary>
        public static readonly DependencyProperty NormalFontColorProperty = null;
        public static readonly DependencyProperty HighLightFontColorProperty = null;
        public static readonly DependencyProperty SelectedFontColorProperty = null;
        public static readonly DependencyProperty DisabledFontColorProperty = null;

        /// <summary>
        /// The Category attribute groups these properties under one heading in a designer's
        /// property grid.
        /// </summary>
        [Category("DorderixTabControl")]
        public ImageBrush NormalTabPicture
        {
            // The cast yields null when no value is stored and throws InvalidCastException if a
            // value of another type was stored. Keep the wrappers limited to GetValue and
            // SetValue, because XAML and bindings set dependency properties without calling these
            // accessors.
            get { return (ImageBrush)this.GetValue(NormalTabPictureProperty); }
            set { this.SetValue(NormalTabPictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public ImageBrush HighLightTabPicture
        {
            get { return (ImageBrush)this.GetValue(HighLightTabPictureProperty); }
            set { this.SetValue(HighLightTabPictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public ImageBrush SelectedTabPicture
        {
            get { return (ImageBrush)this.GetValue(SelectedTabPictureProperty); }
            set { this.SetValue(SelectedTabPictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public ImageBrush DisabledTabPicture
        {
            get { return (ImageBrush)this.GetValue(DisabledTabPictureProperty); }
            set { this.SetValue(DisabledTabPictureProperty, value); }
        }

        /// <summary>
        /// Close-button images are typed BitmapImage, not ImageBrush, so they suit an Image
        /// element's Source rather than a Background.
        /// </summary>
        [Category("DorderixTabControl")]
        public BitmapImage NormalClosePicture
        {
            get { return (BitmapImage)this.GetValue(NormalClosePictureProperty); }
            set { this.SetValue(NormalClosePictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public BitmapImage HighLightClosePicture
        {
            get { return (BitmapImage)this.GetValue(HighLightClosePictureProperty); }
            set { this.SetValue(HighLightClosePictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public BitmapImage SelectedClosePicture
        {
            get { return (BitmapImage)this.GetValue(SelectedClosePictureProperty); }
            set { this.SetValue(SelectedClosePictureProperty, value); }
        }
        [Category("DorderixTabControl")]
        public BitmapImage DisabledClosePicture
        {
            get { return (BitmapImage)this.GetValue(DisabledClosePictureProperty); }
            set { this.SetValue(DisabledClosePictureProperty, value); }
        }
        /// <summary>
        /// All four font color wrappers follow the same GetValue and SetValue pattern as the
        /// picture wrappers above.
        /// </summary>
        [Category("DorderixTabControl")]
        public SolidColorBrush NormalFontColor
        {
            get { return (SolidColorBrush)this.GetValue(NormalFontColorProperty); }
            set { this.SetValue(NormalFontColorProperty, value); }
        }
        [Category("DorderixTabControl")]
        public SolidColorBrush HighLightFontColor
        {
            get { return (SolidColorBrush)this.GetValue(HighLightFontColorProperty); }
            set { this.SetValue(HighLightFontColorProperty, value); }
        }
        [Category("DorderixTabControl")]
        public SolidColorBrush SelectedFontColor
        {
            get { return (SolidColorBrush)this.GetValue(SelectedFontColorProperty); }
            set { this.SetValue(SelectedFontColorProperty, value); }
        }
        [Category("DorderixTabControl")]
        public SolidColorBrush DisabledFontColor
        {
            get { return (SolidColorBrush)this.GetValue(DisabledFontColorProperty); }
            set { this.SetValue(DisabledFontColorProperty, value); }
        }
        #endregion
        #endregion

        /// <summary>
        /// Runs once before the type is first used, so every property field is registered before
        /// any instance reads or writes it.
        /// </summary>
        static TabControl()
        {
            Utility.InitImageBrushProperty(ref TabControl.NormalTabPictureProperty, "NormalTabPicture", typeof(TabControl), "TabItem控件/默认.png");
            Utility.InitImageBrushProperty(ref TabControl.HighLightTabPictureProperty, "HighLightTabPicture", typeof(TabControl), "TabItem控件/悬停.png");
            Utility.InitImageBrushProperty(ref TabControl.SelectedTabPictureProperty, "SelectedTabPicture", typeof(TabControl), "TabItem控件/点中.png");
            // The disabled tab reuses the same image path as the normal tab, so a disabled tab
            // looks like a normal one unless this property is set.
            Utility.InitImageBrushProperty(ref TabControl.DisabledTabPictureProperty, "DisabledTabPicture", typeof(TabControl), "TabItem控件/默认.png");

            // InitImageSourceProperty takes the resource path before the owner type, unlike the
            // other two helpers, so keep that argument order when adding entries.
            Utility.InitImageSourceProperty(ref TabControl.NormalClosePictureProperty, "NormalClosePicture", "选项栏控件/(关闭1)默认.png", typeof(TabControl));
            Utility.InitImageSourceProperty(ref TabControl.HighLightClosePictureProperty, "HighLightClosePicture", "选项栏控件/(关闭1)悬停.png", typeof(TabControl));
            Utility.InitImageSourceProperty(ref TabControl.SelectedClosePictureProperty, "SelectedClosePicture", "选项栏控件/(关闭1)点中.png", typeof(TabControl));
            Utility.InitImageSourceProperty(ref TabControl.DisabledClosePictureProperty, "DisabledClosePicture", "选项栏控件/(关闭1)置灰.png", typeof(TabControl));

            // The normal, highlighted and selected colors all default to red, so text does not
            // change color between those states until a caller overrides them.
            Utility.InitColorBrushProperty(ref TabControl.NormalFontColorProperty, "NormalFontColor", typeof(TabControl), Colors.Red);
            Utility.InitColorBrushProperty(ref TabControl.HighLightFontColorProperty, "HighLightFontColor", typeof(TabControl), Colors.Red);
            Utility.InitColorBrushProperty(ref TabControl.SelectedFontColorProperty, "SelectedFontColor", typeof(TabControl), Colors.Red);
            // Gray is the only default color that differs, which visually marks disabled tabs.
            Utility.InitColorBrushProperty(ref TabControl.DisabledFontColorProperty, "DisabledFontColor", typeof(TabControl), Colors.Gray);
        }
    }
}
