/*
 * Extends the standard WPF check box with twelve image properties, one for each pairing of check
 * state (unchecked, checked, half checked) with visual state (normal, hot, press, disable). The
 * static constructor creates all twelve dependency properties through a shared helper and gives
 * each a default image file name. The CLR properties only read and write those dependency
 * properties, so the images can be set from markup, styles or bindings. The instance constructor
 * loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFComponent.Common;
using System.ComponentModel;

namespace WPFComponent
{
    public partial class CheckBox : System.Windows.Controls.CheckBox
    {
        /// <summary>
        /// Runs once, before the first CheckBox is created or any static member is used, and after
        /// the field initializers have set every property field to null. Each field is passed by
        /// ref, which lets the helper assign it; C# allows a static readonly field to be passed by
        /// ref only inside the static constructor. The default file names follow a fixed numbering:
        /// within a visual state the number rises by one from unchecked to checked to half checked,
        /// and across visual states it rises by three, e.g. unchecked 01, 04, 07, 10.
        /// </summary>
        static CheckBox()
        {
            Utility.InitImageSourceProperty(ref UnCheckedNormalProperty, "UnCheckedNormal", "checkbox_01.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref UnCheckedHotProperty, "UnCheckedHot", "checkbox_04.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref UnCheckedPressProperty, "UnCheckedPress", "checkbox_07.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref UnCheckedDisableProperty, "UnCheckedDisable", "checkbox_10.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref CheckedNormalProperty, "CheckedNormal", "checkbox_02.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref CheckedHotProperty, "CheckedHot", "checkbox_05.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref CheckedPressProperty, "CheckedPress", "checkbox_08.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref CheckedDisableProperty, "CheckedDisable", "checkbox_11.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref HalfCheckedNormalProperty, "HalfCheckedNormal", "checkbox_03.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref HalfCheckedHotProperty, "HalfCheckedHot", "checkbox_06.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref HalfCheckedPressProperty, "HalfCheckedPress", "checkbox_09.png", typeof(CheckBox));
            Utility.InitImageSourceProperty(ref HalfCheckedDisableProperty, "HalfCheckedDisable", "checkbox_12.png", typeof(CheckBox));
        }

        /// <summary>
        /// Loads the XAML markup declared for this class.
        /// </summary>
        public CheckBox()
        {
            this.InitializeComponent();
        }

        #region  UnChecked
        /// <summary>
        /// The null initializer runs before the static constructor body, which then passes each of
        /// these fields by ref to the helper.
        /// </summary>
        public static readonly DependencyProperty UnCheckedNormalProperty = null;
        public static readonly DependencyProperty UnCheckedHotProperty = null;
        public static readonly DependencyProperty UnCheckedPressProperty = null;
        public static readonly DependencyProperty UnCheckedDisableProperty = null;
       
        /// <summary>
        /// Image for the unchecked, normal state; the Category attribute groups these four
        /// properties under "UnChecked" in a designer's property grid.
        /// </summary>
        [Category("UnChecked")]
        public ImageSource UnCheckedNormal
        {
            // The cast expects the stored value to be an ImageSource or null; GetValue returns the
            // effective value after WPF's precedence of local, styled and default values.
            get { return (ImageSource)GetValue(UnCheckedNormalProperty); }
            set { SetValue(UnCheckedNormalProperty, value); }
        }
        [Category("UnChecked")]
        public ImageSource UnCheckedHot
        {
            get { return (ImageSource)GetValue(UnCheckedHotProperty); }
            set { SetValue(UnCheckedHotProperty, value); }
        }
        [Category("UnChecked")]
        public ImageSource UnCheckedPress
        {
            get { return (ImageSource)GetValue(UnCheckedPressProperty); }
            set { SetValue(UnCheckedPressProperty, value); }
        }
        [Category("UnChecked")]
        public ImageSource UnCheckedDisable
        {
            get { return (ImageSource)GetValue(UnCheckedDisableProperty); }
            set { SetValue(UnCheckedDisableProperty, value); }
        }  
	    #endregion

        #region  Checked
        /// <summary>
        /// Same pattern as the unchecked group: declared null here and assigned by ref in the
        /// static constructor.
        /// </summary>
        public static readonly DependencyProperty CheckedNormalProperty = null;
        public static readonly DependencyProperty CheckedHotProperty = null;
        public static readonly DependencyProperty CheckedPressProperty = null;
        public static readonly DependencyProperty CheckedDisableProperty = null;

        /// <summary>
        /// Like every wrapper here, this property only forwards to GetValue and SetValue; WPF
        /// bindings, styles and XAML set the dependency property directly and bypass this setter,
        /// so logic placed in it would not always run.
        /// </summary>
        [Category("Checked")]
        public ImageSource CheckedNormal
        {
            get { return (ImageSource)GetValue(CheckedNormalProperty); }
            set { SetValue(CheckedNormalProperty, value); }
        }
        [Category("Checked")]
        public ImageSource CheckedHot
        {
            get { return (ImageSource)GetValue(CheckedHotProperty); }
            set { SetValue(CheckedHotProperty, value); }
        }
        [Category("Checked")]
        public ImageSource CheckedPress
        {
            get { return (ImageSource)GetValue(CheckedPressProperty); }
            set { SetValue(CheckedPressProperty, value); }
        }
        [Category("Checked")]
        public ImageSource CheckedDisable
        {
            get { return (ImageSource)GetValue(CheckedDisableProperty); }
            set { SetValue(CheckedDisableProperty, value); }
        }  
        #endregion

        #region  HalfChecked
        /// <summary>
        /// Images for the half checked group, whose defaults are checkbox_03, 06, 09 and 12.
        /// </summary>
        public static readonly DependencyProperty HalfCheckedNormalProperty = null;
        public static readonly DependencyProperty HalfCheckedHotProperty = null;
        public static readonly DependencyProperty HalfCheckedPressProperty = null;
        public static readonly DependencyProperty HalfCheckedDisableProperty = null;
       
        [Category("HalfChecked")]
        public ImageSource HalfCheckedNormal
        {
            get { return (ImageSource)GetValue(HalfCheckedNormalProperty); }
            set { SetValue(HalfCheckedNormalProperty, value); }
        }
        [Category("HalfChecked")]
        public ImageSource HalfCheckedHot
        {
            get { return (ImageSource)GetValue(HalfCheckedHotProperty); }
            set { SetValue(HalfCheckedHotProperty, value); }
        }
        [Category("HalfChecked")]
        public ImageSource HalfCheckedPress
        {
            get { return (ImageSource)GetValue(HalfCheckedPressProperty); }
            set { SetValue(HalfCheckedPressProperty, value); }
        }
        /// <summary>
        /// Disabled half checked image; its default, checkbox_12.png, is the last file in the
        /// numbering set up in the static constructor.
        /// </summary>
        [Category("HalfChecked")]
        public ImageSource HalfCheckedDisable
        {
            get { return (ImageSource)GetValue(HalfCheckedDisableProperty); }
            set { SetValue(HalfCheckedDisableProperty, value); }
        }
	   #endregion
    }
}
