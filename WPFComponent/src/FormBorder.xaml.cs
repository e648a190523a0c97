/*
 * Draws a custom window frame as a user control: a caption strip whose background picture follows
 * the host window's activation, a back picture, and help, minimize, maximize, restore and close
 * buttons. Each button has five per-state pictures and an enable flag, all held as dependency
 * properties. The static constructor registers every picture property through
 * Utility.InitImageSourceProperty with a default picture path, and registers the bubbling
 * BorderButton_Clicked routed event. On Loaded the control finds its ancestor Window and hooks its
 * Activated and Deactivated events, which keep _isAct and CurrCaptionPicture in step. Button
 * clicks are raised again as BorderButton_Clicked, Grid_MouseLeftButtonDown drags the window, and
 * double clicks in Image_MouseLeftButtonDown switch it between maximized and normal.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFComponent.Common;
using System.Windows.Media.Imaging;
using System.Windows.Markup;
using System.Windows.Input;

namespace WPFComponent
{
    public partial class FormBorder : UserControl
    {
        #region 静态属性设置
        /// <summary>
        /// Each image property field set to null here is assigned once in the static constructor,
        /// which passes it by ref to InitImageSource; C# allows that for a static readonly field
        /// only inside this type's static constructor.
        /// </summary>
        public static readonly DependencyProperty NormalCaptionPictureProperty = null;
        public static readonly DependencyProperty CurrCaptionPictureProperty = null;
        public static readonly DependencyProperty NoneActCaptionPictureProperty = null;
        public static readonly DependencyProperty BackPictureProperty = null;
        /// <summary>
        /// Registered inline with a null default, so the caption content stays empty until a
        /// FrameworkElement is assigned.
        /// </summary>
        public static readonly DependencyProperty FormCaptionProperty = DependencyProperty.Register("FormCaption", typeof(FrameworkElement), typeof(FormBorder), new PropertyMetadata(null));

        public static readonly DependencyProperty NormalMinPictureProperty = null;
        public static readonly DependencyProperty HighLightMinPictureProperty = null;
        public static readonly DependencyProperty PressedMinPictureProperty = null;
        public static readonly DependencyProperty FocusedMinPictureProperty = null;
        public static readonly DependencyProperty DisabledMinPictureProperty = null;

        public static readonly DependencyProperty NormalMaxPictureProperty = null;
        public static readonly DependencyProperty HighLightMaxPictureProperty = null;
        public static readonly DependencyProperty PressedMaxPictureProperty = null;
        public static readonly DependencyProperty FocusedMaxPictureProperty = null;
        public static readonly DependencyProperty DisabledMaxPictureProperty = null;

        public static readonly DependencyProperty NormalRestorePictureProperty = null;
        public static readonly DependencyProperty HighLightRestorePictureProperty = null;
        public static readonly DependencyProperty PressedRestorePictureProperty = null;
        public static readonly DependencyProperty FocusedRestorePictureProperty = null;
        public static readonly DependencyProperty DisabledRestorePictureProperty = null;

        public static readonly DependencyProperty NormalClosePictureProperty = null;
        public static readonly DependencyProperty HighLightClosePictureProperty = null;
        public static readonly DependencyProperty PressedClosePictureProperty = null;
        public static readonly DependencyProperty FocusedClosePictureProperty = null;
        public static readonly DependencyProperty DisabledClosePictureProperty = null;

        //默认状态
        public static readonly DependencyProperty NormalHelpPictureProperty = null;

        //高亮状态
        public static readonly DependencyProperty HighLightHelpPictureProperty = null;

        //已按照状态
        public static readonly DependencyProperty PressedHelpPictureProperty = null;

        //焦点状态
        public static readonly DependencyProperty FocusedHelpPictureProperty = null;

        //使能状态
        public static readonly DependencyProperty DisabledHelpPictureProperty = null;

        //帮助按钮是否可用
        public static readonly DependencyProperty IsHelpEnabledProperty = DependencyProperty.Register("IsHelpEnabled", typeof(Boolean), typeof(FormBorder), new PropertyMetadata(true));

        //最小化按钮是否可用
        public static readonly DependencyProperty IsMinEnabledProperty = DependencyProperty.Register("IsMinEnabled", typeof(Boolean), typeof(FormBorder), new PropertyMetadata(true));

        //最大化按钮是否可用
        public static readonly DependencyProperty IsMaxEnabledProperty = DependencyProperty.Register("IsMaxEnabled", typeof(Boolean), typeof(FormBorder), new PropertyMetadata(true));

        //关闭按钮是否可用
        public static readonly DependencyProperty IsCloseEnabledProperty = DependencyProperty.Register("IsCloseEnabled", typeof(Boolean), typeof(FormBorder), new PropertyMetadata(true));

        /// <summary>
        /// GridLength(30) is an absolute pixel length of 30, not Auto or star; SetCaptionHeight
        /// builds its values the same way.
        /// </summary>
        public static readonly DependencyProperty CaptionHeightProperty = DependencyProperty.Register("CaptionHeight", typeof(GridLength), typeof(FormBorder), new PropertyMetadata(new GridLength(30)));

        /// <summary>
        /// Private, so outside code reaches this routed event only through the BorderButton_Clicked
        /// CLR event; it is assigned in the static constructor.
        /// </summary>
        private static readonly RoutedEvent BorderButtonClickedEvent;
        #endregion

        #region 基本属性和变量
        /// <summary>
        /// Mirrors whether the host window is active: Loaded sets it from Window.IsActive, then the
        /// Activated and Deactivated handlers update it. The two caption setters read it to decide
        /// whether a new picture goes into CurrCaptionPicture right away.
        /// </summary>
        private Boolean _isAct = false;
        /// <summary>
        /// 属性：窗口激活状态标题背景图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public ImageSource NormalCaptionPicture
        {
            get { return (ImageSource)GetValue(NormalCaptionPictureProperty); }
            set 
            { 
                SetValue(NormalCaptionPictureProperty, value);
                // While the window is active the new active picture is shown at once; when
                // inactive it is only stored and appears on the next Activated event. Only
                // assignments through this wrapper do this, because XAML and bindings set
                // dependency properties through SetValue directly.
                if (_isAct)
                {
                    CurrCaptionPicture = value;                
                }
            }
        }
        /// <summary>
        /// 属性：窗口非激活状态标题背景图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public ImageSource NoneActCaptionPicture
        {
            get { return (ImageSource)GetValue(NoneActCaptionPictureProperty); }
            set {
                SetValue(NoneActCaptionPictureProperty, value);
                // Mirror of the NormalCaptionPicture setter: an inactive window swaps to the new
                // picture immediately, while an active one keeps its caption until Deactivated
                // fires.
                if (!_isAct)
                {
                    CurrCaptionPicture = value;   
                }
            }
        }
        /// <summary>
        /// 属性：标题背景图片
        /// </summary>
        public ImageSource CurrCaptionPicture
        {
            // Holds whichever of the two caption pictures currently applies. Loaded, every
            // activation change and the two caption setters overwrite it, so a value set here
            // directly lasts only until the next of those.
            get { return (ImageSource)GetValue(CurrCaptionPictureProperty); }
            set { SetValue(CurrCaptionPictureProperty, value); }
        }
        /// <summary>
        /// 属性：背景图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public ImageSource BackPicture
        {
            get { return (ImageSource)GetValue(BackPictureProperty); }
            set { SetValue(BackPictureProperty, value); }
        }
        /// <summary>
        /// 属性：标题内容
        /// </summary>
        [Category("DorderixFormBorder")]
        public FrameworkElement FormCaption
        {
            //获取/设置
            get { return (FrameworkElement)GetValue(FormCaptionProperty); }
            set { SetValue(FormCaptionProperty, value); }
        }

        #region 按钮图标属性
        /// <summary>
        /// 属性：最小化按钮默认状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage NormalMinPicture
        {
            // The cast requires the stored value to be a BitmapImage or null; any other
            // ImageSource makes the getter throw InvalidCastException. The same holds for every
            // button picture getter below.
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(NormalMinPictureProperty); }
            set { SetValue(NormalMinPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最小化按钮高亮状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage HighLightMinPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(HighLightMinPictureProperty); }
            set { SetValue(HighLightMinPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最小化按钮已按照状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage PressedMinPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(PressedMinPictureProperty); }
            set { SetValue(PressedMinPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最小化按钮焦点状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage FocusedMinPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(FocusedMinPictureProperty); }
            set { SetValue(FocusedMinPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最小化按钮使能状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage DisabledMinPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(DisabledMinPictureProperty); }
            set { SetValue(DisabledMinPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮默认状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage NormalMaxPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(NormalMaxPictureProperty); }
            set { SetValue(NormalMaxPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮高亮状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage HighLightMaxPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(HighLightMaxPictureProperty); }
            set { SetValue(HighLightMaxPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮已按照状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage PressedMaxPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(PressedMaxPictureProperty); }
            set { SetValue(PressedMaxPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮焦点状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage FocusedMaxPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(FocusedMaxPictureProperty); }
            set { SetValue(FocusedMaxPictureProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮使能状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage DisabledMaxPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(DisabledMaxPictureProperty); }
            set { SetValue(DisabledMaxPictureProperty, value); }
        }

        /// <summary>
        /// 属性：还原按钮默认状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage NormalRestorePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(NormalRestorePictureProperty); }
            set { SetValue(NormalRestorePictureProperty, value); }
        }

        /// <summary>
        /// 属性：还原按钮高亮状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage HighLightRestorePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(HighLightRestorePictureProperty); }
            set { SetValue(HighLightRestorePictureProperty, value); }
        }

        /// <summary>
        /// 属性：还原按钮已按照状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage PressedRestorePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(PressedRestorePictureProperty); }
            set { SetValue(PressedRestorePictureProperty, value); }
        }

        /// <summary>
        /// 属性：还原按钮焦点状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage FocusedRestorePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(FocusedRestorePictureProperty); }
            set { SetValue(FocusedRestorePictureProperty, value); }
        }

        /// <summary>
        /// 属性：还原按钮使能状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage DisabledRestorePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(DisabledRestorePictureProperty); }
            set { SetValue(DisabledRestorePictureProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮默认状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage NormalClosePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(NormalClosePictureProperty); }
            set { SetValue(NormalClosePictureProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮高亮状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage HighLightClosePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(HighLightClosePictureProperty); }
            set { SetValue(HighLightClosePictureProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮已按照状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage PressedClosePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(PressedClosePictureProperty); }
            set { SetValue(PressedClosePictureProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮焦点状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage FocusedClosePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(FocusedClosePictureProperty); }
            set { SetValue(FocusedClosePictureProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮使能状态图片
        /// </summary>
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage DisabledClosePicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(DisabledClosePictureProperty); }
            set { SetValue(DisabledClosePictureProperty, value); }
        }

        //默认状态
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage NormalHelpPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(NormalHelpPictureProperty); }
            set { SetValue(NormalHelpPictureProperty, value); }
        }

        //高亮状态
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage HighLightHelpPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(HighLightHelpPictureProperty); }
            set { SetValue(HighLightHelpPictureProperty, value); }
        }

        //已按照状态
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage PressedHelpPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(PressedHelpPictureProperty); }
            set { SetValue(PressedHelpPictureProperty, value); }
        }

        //焦点状态
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage FocusedHelpPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(FocusedHelpPictureProperty); }
            set { SetValue(FocusedHelpPictureProperty, value); }
        }

        //使能状态
        [Category("DorderixFormBorder")]
        public System.Windows.Media.Imaging.BitmapImage DisabledHelpPicture
        {
            get { return (System.Windows.Media.Imaging.BitmapImage)GetValue(DisabledHelpPictureProperty); }
            set { SetValue(DisabledHelpPictureProperty, value); }
        }
        #endregion
        /// <summary>
        /// 属性：帮助按钮是否可用
        /// </summary>
        public Boolean IsHelpEnabled
        {
            // Defaults to true, like the other three enable flags, per their registrations above.
            get { return (Boolean)GetValue(IsHelpEnabledProperty); }
            set { SetValue(IsHelpEnabledProperty, value); }
        }

        /// <summary>
        /// 属性：最小化按钮是否可用
        /// </summary>
        public Boolean IsMinEnabled
        {
            get { return (Boolean)GetValue(IsMinEnabledProperty); }
            set { SetValue(IsMinEnabledProperty, value); }
        }

        /// <summary>
        /// 属性：最大化按钮是否可用
        /// </summary>
        public Boolean IsMaxEnabled
        {
            get { return (Boolean)GetValue(IsMaxEnabledProperty); }
            set { SetValue(IsMaxEnabledProperty, value); }
        }

        /// <summary>
        /// 属性：关闭按钮是否可用
        /// </summary>
        public Boolean IsCloseEnabled
        {
            get { return (Boolean)GetValue(IsCloseEnabledProperty); }
            set { SetValue(IsCloseEnabledProperty, value); }
        }

        #endregion

        #region 构造
        /// <summary>
        /// The Window that contains this control, found on Loaded. It is null before the first
        /// Loaded or when no ancestor Window exists, and then dragging and double-click resizing do
        /// nothing.
        /// </summary>
        private Window _belongWin = null;
        public FormBorder()
        {
            // Builds the control's content from its XAML part; the window lookup waits for Loaded
            // because the control is not yet inside a Window's visual tree while it is being
            // constructed.
            InitializeComponent();
        }
        #endregion

        #region 界面事件响应函数
        /// <summary>
        /// Runs on every Loaded event; if the control is loaded more than once, the Activated and
        /// Deactivated handlers move from the previous window to the current one.
        /// </summary>
        private void FormBorder_Loaded(object sender, RoutedEventArgs e)
        {
            //加载激活窗口背景图片
            CurrCaptionPicture = NormalCaptionPicture;
            // Unhooking first keeps a second Loaded from leaving handlers on an old window or
            // adding a duplicate pair to the same one. Removing with a new delegate instance works
            // because delegates compare equal by target and method.
            if (_belongWin != null)
            {
                _belongWin.Activated -= new EventHandler(_belongWin_Activated);
                _belongWin.Deactivated -= new EventHandler(_belongWin_Deactivated);
            }
            //初始化激活窗口
            _belongWin = Utility.FindAncestor<Window>(this);
            // The ancestor lookup can yield null, for example when the control is hosted outside a
            // Window, so events are hooked only when a window was found.
            if (_belongWin != null)
            {
                // From here on, every activation change of this window swaps the caption picture
                // and updates _isAct.
                _belongWin.Activated += new EventHandler(_belongWin_Activated);
                _belongWin.Deactivated += new EventHandler(_belongWin_Deactivated);
                // The window may have been activated before this handler ran.
                _isAct = _belongWin.IsActive;
            }
        }
        #endregion

        /// <summary>
        /// 属性为GridLength类型
        /// </summary>
        public GridLength CaptionHeight
        {
            get { return (GridLength)GetValue(CaptionHeightProperty); }
            set { SetValue(CaptionHeightProperty, value); }
        }

        /// <summary>
        /// Convenience for code-behind: SetCaptionHeight(40) stores a 40-pixel GridLength.
        /// GridLength rejects negative, NaN and infinite values with ArgumentException.
        /// </summary>
        public void SetCaptionHeight(double height)
        {
            this.CaptionHeight = new GridLength(height);
        }

        #region 添加静态属性和赋值
        /// <summary>
        /// Runs once, before the type is first used and after the inline initializers have
        /// registered FormCaption, the four enable flags and CaptionHeight; it registers all
        /// remaining properties and the routed event.
        /// </summary>
        static FormBorder()
        {     
            // Registered with no picture path of its own; its value comes at runtime from the
            // caption setters, Loaded and the activation handlers.
            InitImageSource(ref CurrCaptionPictureProperty, "CurrCaptionPicture", "");
            // The third argument is a picture path, passed unchanged to
            // Utility.InitImageSourceProperty together with the owner type FormBorder.
            InitImageSource(ref NormalCaptionPictureProperty, "NormalCaptionPicture", "FormBorder控件/背景/标题栏背景1.png");
            InitImageSource(ref NoneActCaptionPictureProperty, "NoneActCaptionPicture", "FormBorder控件/背景/标题栏背景2.png");
            InitImageSource(ref BackPictureProperty, "BackPicture", "FormBorder控件/背景/背景_03.png");

            #region 帮助按钮图标
            // Picture files use the same state numbering for all five buttons: 1 normal, 2
            // focused, 3 highlight, 4 pressed, 5 disabled.
            InitImageSource(ref NormalHelpPictureProperty, "NormalHelpPicture", "FormBorder控件/Button图标/帮助1.png");
            InitImageSource(ref HighLightHelpPictureProperty, "HighLightHelpPicture", "FormBorder控件/Button图标/帮助3.png");
            InitImageSource(ref PressedHelpPictureProperty, "PressedHelpPicture", "FormBorder控件/Button图标/帮助4.png");
            InitImageSource(ref FocusedHelpPictureProperty, "FocusedHelpPicture", "FormBorder控件/Button图标/帮助2.png");
            InitImageSource(ref DisabledHelpPictureProperty, "DisabledHelpPicture", "FormBorder控件/Button图标/帮助5.png");
            #endregion
            #region 最小化按钮图标
            InitImageSource(ref NormalMinPictureProperty, "NormalMinPicture", "FormBorder控件/Button图标/最小化1.png");
            InitImageSource(ref HighLightMinPictureProperty, "HighLightMinPicture", "FormBorder控件/Button图标/最小化3.png");
            InitImageSource(ref PressedMinPictureProperty, "PressedMinPicture", "FormBorder控件/Button图标/最小化4.png");
            InitImageSource(ref FocusedMinPictureProperty, "FocusedMinPicture", "FormBorder控件/Button图标/最小化2.png");
            InitImageSource(ref DisabledMinPictureProperty, "DisabledMinPicture", "FormBorder控件/Button图标/最小化5.png");
            #endregion
            #region 最大化按钮图标
            InitImageSource(ref NormalMaxPictureProperty, "NormalMaxPicture", "FormBorder控件/Button图标/最大化1.png");
            InitImageSource(ref HighLightMaxPictureProperty, "HighLightMaxPicture", "FormBorder控件/Button图标/最大化3.png");
            InitImageSource(ref PressedMaxPictureProperty, "PressedMaxPicture", "FormBorder控件/Button图标/最大化4.png");
            InitImageSource(ref FocusedMaxPictureProperty, "FocusedMaxPicture", "FormBorder控件/Button图标/最大化2.png");
            InitImageSource(ref DisabledMaxPictureProperty, "DisabledMaxPicture", "FormBorder控件/Button图标/最大化5.png");
            #endregion
            #region 还原按钮图标
            InitImageSource(ref NormalRestorePictureProperty, "NormalRestorePicture", "FormBorder控件/Button图标/还原1.png");
            InitImageSource(ref HighLightRestorePictureProperty, "HighLightRestorePicture", "FormBorder控件/Button图标/还原3.png");
            InitImageSource(ref PressedRestorePictureProperty, "PressedRestorePicture", "FormBorder控件/Button图标/还原4.png");
            InitImageSource(ref FocusedRestorePictureProperty, "FocusedRestorePicture", "FormBorder控件/Button图标/还原2.png");
            InitImageSource(ref DisabledRestorePictureProperty, "DisabledRestorePicture", "FormBorder控件/Button图标/还原5.png");
            #endregion
            #region 关闭按钮图标
            InitImageSource(ref NormalClosePictureProperty, "NormalClosePicture", "FormBorder控件/Button图标/关闭1.png");
            InitImageSource(ref HighLightClosePictureProperty, "HighLightClosePicture", "FormBorder控件/Button图标/关闭3.png");
            InitImageSource(ref PressedClosePictureProperty, "PressedClosePicture", "FormBorder控件/Button图标/关闭4.png");
            InitImageSource(ref FocusedClosePictureProperty, "FocusedClosePicture", "FormBorder控件/Button图标/关闭2.png");
            InitImageSource(ref DisabledClosePictureProperty, "DisabledClosePicture", "FormBorder控件/Button图标/关闭5.png");
            #endregion

            //控件Button点击事件响应函数,通过路由事件响应
            BorderButtonClickedEvent = EventManager.RegisterRoutedEvent("BorderButton_Clicked", RoutingStrategy.Bubble, typeof(BorderButtonClickedDelegate), typeof(FormBorder));
        }

        /// <summary>
        /// Wraps the routed event registered in the static constructor with bubble routing and
        /// handler type BorderButtonClickedDelegate. Subscribing adds a handler on this instance,
        /// which is called for events this control raises and for any that bubble up through it.
        /// </summary>
        public event BorderButtonClickedDelegate BorderButton_Clicked
        {          
            add
            {
                this.AddHandler(FormBorder.BorderButtonClickedEvent, value);
            }
            remove
            {
                this.RemoveHandler(FormBorder.BorderButtonClickedEvent, value);
            }
        }
        #endregion
        #region 通用方法
        /// <summary>
        /// Fixes the owner type to FormBorder, so each registration line in the static constructor
        /// names only the field, the property name and the picture path.
        /// </summary>
        private static void InitImageSource(ref DependencyProperty property, string propertyName, string picName)
        {
            WPFComponent.Common.Utility.InitImageSourceProperty(ref property, propertyName, picName, typeof(FormBorder));
        }
        #endregion

        /// <summary>
        /// Shows the inactive caption and clears _isAct, so a later NoneActCaptionPicture
        /// assignment through its wrapper is applied at once.
        /// </summary>
        private void _belongWin_Deactivated(object sender, EventArgs e)//失去激活
        {
            CurrCaptionPicture = NoneActCaptionPicture;
            _isAct = false;
        }

        /// <summary>
        /// Shows the active caption and sets _isAct, so a later NormalCaptionPicture assignment
        /// through its wrapper is applied at once.
        /// </summary>
        private void _belongWin_Activated(object sender, EventArgs e)//获得激活
        {
            CurrCaptionPicture = NormalCaptionPicture;
            _isAct = true;
        }

        /// <summary>
        /// Turns a button's Click into the control's own BorderButton_Clicked event. The incoming
        /// Click is not marked handled, so it also keeps bubbling on its own.
        /// </summary>
        private void BorderButton_Click(object sender, RoutedEventArgs e)//控件按钮相应
        {
            RoutedEventArgs routeArgs = new RoutedEventArgs();     //路由事件对象
            routeArgs.RoutedEvent = FormBorder.BorderButtonClickedEvent;
            // Source is set to the clicked element (sender), so a single listener can tell the
            // buttons apart.
            routeArgs.Source = sender;
            // Per the bubble strategy, the event travels from this control up through its
            // ancestors.
            this.RaiseEvent(routeArgs);
        }

        /// <summary>
        /// Starts a window drag. Window.DragMove requires the left mouse button to be down, which
        /// holds because this runs from a left-button-down event.
        /// </summary>
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_belongWin != null)
            {
                _belongWin.DragMove();
            }
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {//双击最大化或还原窗口
            // ClickCount counts rapid successive presses, so 2 or more means a double or triple
            // click; a single press does nothing here.
            if (e.ClickCount >= 2 && _belongWin != null)
            {
                // Only Normal goes to Maximized; both Maximized and Minimized go back to Normal.
                if (_belongWin.WindowState == WindowState.Normal)
                {
                    _belongWin.WindowState = WindowState.Maximized;
                }
                else
                {
                    _belongWin.WindowState = WindowState.Normal;
                }
            }
        }
    }
}
