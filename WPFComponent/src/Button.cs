/*
 * Defines an image-skinned button that takes its background picture and text color per visual
 * state (normal, highlight, pressed, focused, disabled) from dependency properties. The static
 * constructor sets up the five picture properties through Utility. The four text-color properties
 * are registered inline with a white default. Each instance loads its markup and then applies the
 * global font family, and it carries an integer ID in a plain field.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using WPFComponent.Common;

namespace WPFComponent
{
    public partial class Button : System.Windows.Controls.Button, IID
    {
        #region 依赖属性
        /// <summary>
        /// The picture properties start as null here and are only passed by reference to
        /// InitImageBrush in the static constructor, so any use of them depends on that call giving
        /// them their registered value.
        /// </summary>
        public static readonly DependencyProperty NormalPictureProperty = null;
        public static readonly DependencyProperty HighLightPictureProperty = null;
        public static readonly DependencyProperty PressedPictureProperty = null;
        public static readonly DependencyProperty DisabledPictureProperty = null;
        /// <summary>
        /// Registered under the name NormalTextColor with Button as owner; the white brush in the
        /// metadata is one default object shared by every Button that has no value of its own.
        /// </summary>
        public static readonly DependencyProperty NormalTextColorProperty = System.Windows.DependencyProperty.Register("NormalTextColor", typeof(System.Windows.Media.SolidColorBrush), typeof(Button), new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty HighLightTextColorProperty = System.Windows.DependencyProperty.Register("HighLightTextColor", typeof(System.Windows.Media.SolidColorBrush), typeof(Button), new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty PressedTextColorProperty = System.Windows.DependencyProperty.Register("PressedTextColor", typeof(System.Windows.Media.SolidColorBrush), typeof(Button), new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty DisabledTextColorProperty = System.Windows.DependencyProperty.Register("DisabledTextColor", typeof(System.Windows.Media.SolidColorBrush), typeof(Button), new System.Windows.PropertyMetadata(new SolidColorBrush(Colors.White)));
        public static readonly DependencyProperty FocusedPictureProperty = null;

        #endregion

        /// <summary>
        /// Backing store for ID; it starts at 0 and only changes through the ID setter.
        /// </summary>
        private int _ID = 0;

        public Button()
        {
            // Loads the control's markup first, so the global font call that follows acts on the
            // already built control.
            this.InitializeComponent();
            //初始化全局字体
            GlobalInfo.SetGlobalFontFamily(this);
        }

        static Button()
        {
            // Each call pairs a dependency property name with a picture path in the same folder;
            // the name has to match the CLR wrapper below for XAML and bindings to reach it.
            InitImageBrush(ref NormalPictureProperty, "NormalPicture", "副命令按钮/默认.png");
            InitImageBrush(ref HighLightPictureProperty, "HighLightPicture", "副命令按钮/悬停.png");
            InitImageBrush(ref PressedPictureProperty, "PressedPicture", "副命令按钮/点中.png");
            InitImageBrush(ref FocusedPictureProperty, "FocusedPicture", "副命令按钮/焦点.png");
            InitImageBrush(ref DisabledPictureProperty, "DisabledPicture", "副命令按钮/置灰.png");
        }

        #region 普通态背景图片
        /// <summary>
        /// Category groups this property under DorderixButton in a designer's property grid; the
        /// getter only casts what GetValue returns, so a null value comes back as null.
        /// </summary>
        [Category("DorderixButton")]
        public Brush NormalPicture
        {
            get { return (Brush)GetValue(NormalPictureProperty); }
            set { SetValue(NormalPictureProperty, value); }
        }
        #endregion

        #region 高亮态背景图片
        [Category("DorderixButton")]
        public Brush HighLightPicture
        {
            get { return (Brush)GetValue(HighLightPictureProperty); }
            set { SetValue(HighLightPictureProperty, value); }
        }
        #endregion

        #region 按下态背景图片
        [Category("DorderixButton")]
        public Brush PressedPicture
        {
            get { return (Brush)GetValue(PressedPictureProperty); }
            set { SetValue(PressedPictureProperty, value); }
        }
        #endregion

        #region 禁用态背景图片
        [Category("DorderixButton")]
        public Brush DisabledPicture
        {
            get { return (Brush)GetValue(DisabledPictureProperty); }
            set { SetValue(DisabledPictureProperty, value); }
        }
        #endregion

        #region 普通态字体颜色

        /// <summary>
        /// Typed as SolidColorBrush, so only solid brushes can be assigned; without a value the
        /// white brush from the registration is used.
        /// </summary>
        [Category("DorderixButton")]
        public SolidColorBrush NormalTextColor
        {
            get { return (SolidColorBrush)GetValue(NormalTextColorProperty); }
            set { SetValue(NormalTextColorProperty, value); }
        }

        #endregion

        #region 高亮态字体颜色

        [Category("DorderixButton")]
        public SolidColorBrush HighLightTextColor
        {
            get { return (SolidColorBrush)GetValue(HighLightTextColorProperty); }
            set { SetValue(HighLightTextColorProperty, value); }
        }
        #endregion

        #region 按下态字体颜色

        [Category("DorderixButton")]
        public SolidColorBrush PressedTextColor
        {
            get { return (SolidColorBrush)GetValue(PressedTextColorProperty); }
            set { SetValue(PressedTextColorProperty, value); }
        }
        #endregion

        #region 禁用态字体颜色

        [Category("DorderixButton")]
        public SolidColorBrush DisabledTextColor
        {
            get { return (SolidColorBrush)GetValue(DisabledTextColorProperty); }
            set { SetValue(DisabledTextColorProperty, value); }
        }

        #endregion

        #region 焦点态背景图片
        [Category("DorderixButton")]
        public Brush FocusedPicture
        {
            get { return (Brush)GetValue(FocusedPictureProperty); }
            set { SetValue(FocusedPictureProperty, value); }
        }
        #endregion

        #region 依赖属性快捷函数

        /// <summary>
        /// Thin wrapper that fixes the owner type to Button, so the static constructor only passes
        /// the field, the property name and the picture path.
        /// </summary>
        private static void InitImageBrush(ref DependencyProperty property, string propertyName, string picName)
        {
            Utility.InitImageBrushProperty(ref property, propertyName, typeof(Button), picName);
        }
        #endregion

        /// <summary>
        /// Plain read/write value with no validation, and setting it raises no change notification
        /// for bindings.
        /// </summary>
        public int ID
        {
            get
            {
                return _ID;
            }
            set
            {
                _ID = value;
            }
        }
    }
}
