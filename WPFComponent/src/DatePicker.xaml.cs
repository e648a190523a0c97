/*
 * Extends the WPF DatePicker with brush, read-only, watermark and icon dependency properties.
 * Their defaults are registered once in the static constructor and shared by all instances. The
 * instance constructor loads the markup and applies the current language resources. The event
 * handlers do three things: open the calendar on the selected date's month, let Today and Clear
 * buttons set the date and close the drop-down, and make a read-only text box open the calendar on
 * click and drop its text selection when the calendar closes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using WPFComponent.Common;

namespace WPFComponent
{
    public partial class DatePicker : System.Windows.Controls.DatePicker
    {
        /// <summary>
        /// 当月日期所在背景颜色
        /// </summary>
        public static readonly DependencyProperty HeaderColorProperty;


        /// <summary>
        /// 鼠标浮动日期背景颜色
        /// </summary>
        public static readonly DependencyProperty HoverColorProperty;


        /// <summary>
        /// 选中日期所在背景颜色
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty;

        
        /// <summary>
        /// 当前日期所在背景颜色
        /// </summary>
        public static readonly DependencyProperty TodayColorProperty ;


        /// <summary>
        /// 是否允许手动输入
        /// </summary>
        public static readonly DependencyProperty IsDateReadOnlyProperty;


        /// <summary>
        /// DatePick未选择时显示文字
        /// </summary>
        public static readonly DependencyProperty WaterMarkProperty;


        /// <summary>
        /// Unlike the other properties, this one is registered through
        /// Utility.InitImageSourceProperty in the static constructor.
        /// </summary>
        public static readonly DependencyProperty ExpandPicProperty;

                
        /// <summary>
        /// The Category attribute groups these properties in a designer's property grid and does
        /// not affect runtime behaviour.
        /// </summary>
        [System.ComponentModel.Category("Calendar")]
        public Brush HeaderColor
        {
            get { return (Brush)GetValue(HeaderColorProperty); }
            set { SetValue(HeaderColorProperty, value); }
        }
        

        [System.ComponentModel.Category("Calendar")]
        public Brush HoverColor
        {
            get { return (Brush)GetValue(HoverColorProperty); }
            set { SetValue(HoverColorProperty, value); }
        }


        [System.ComponentModel.Category("Calendar")]
        public Brush SelectedColor
        {
            get { return (Brush)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }


        [System.ComponentModel.Category("Calendar")]
        public Brush TodayColor
        {
            get { return (Brush)GetValue(TodayColorProperty); }
            set { SetValue(TodayColorProperty, value); }
        }


        [System.ComponentModel.Category("IsDateReadOnly")]
        public bool IsDateReadOnly
        {
            get { return (bool)GetValue(IsDateReadOnlyProperty); }
            set { SetValue(IsDateReadOnlyProperty, value); }
        }


        [System.ComponentModel.Category("WaterMark")]
        public string WaterMark
        {
            get { return (string)GetValue(WaterMarkProperty); }
            set { SetValue(WaterMarkProperty, value); }
        }


        [System.ComponentModel.Category("Expand")]
        public ImageSource ExpandPic
        {
            get { return (ImageSource)GetValue(ExpandPicProperty); }
            set { SetValue(ExpandPicProperty, value); }
        }


        public DatePicker()
        {
            InitializeComponent();
            WPFComponent.Common.GlobalInfo.SetCurrentLanguage(Resources);
        }

        static DatePicker()
        {
            // Each default brush is created once here, so the same object is the default for every
            // DatePicker instance. The hex values equal the decimal ones given for SelectedColor.
            HeaderColorProperty = DependencyProperty.Register("HeaderColor", typeof(Brush),
                typeof(DatePicker), new PropertyMetadata(new SolidColorBrush(
                Color.FromRgb(0xD9, 0x32, 0x39))));

            HoverColorProperty = DependencyProperty.Register("HoverColor", typeof(Brush),
                typeof(DatePicker), new PropertyMetadata(new SolidColorBrush(
                Color.FromRgb(186, 221, 233))));

            SelectedColorProperty = DependencyProperty.Register("SelectedColor", typeof(Brush),
                typeof(DatePicker), new PropertyMetadata(new SolidColorBrush(
                Color.FromRgb(217,50,57))));

            TodayColorProperty = DependencyProperty.Register("TodayColor", typeof(Brush),
                typeof(DatePicker), new PropertyMetadata(new SolidColorBrush(
                Colors.Gray)));

            IsDateReadOnlyProperty = DependencyProperty.Register("IsDateReadOnly", typeof(bool),
                typeof(DatePicker), new PropertyMetadata(false));


            WaterMarkProperty = DependencyProperty.Register("WaterMark", typeof(string),
               typeof(DatePicker), new PropertyMetadata(null));
            
            ExpandPicProperty = null;
            // The readonly field can be passed by ref only inside this static constructor; the
            // helper fills it using the "cal_icon.png" image name.
            Utility.InitImageSourceProperty(ref ExpandPicProperty, "ExpandPic", "cal_icon.png", typeof(DatePicker));
        }


        private void DatePicker_CalendarOpened(object sender, RoutedEventArgs e)
        {
            // Without a selected date, DisplayDate is left as it is, so the calendar opens on
            // whatever month it last showed.
            if (SelectedDate.HasValue)
            {
                this.DisplayDate = SelectedDate.Value;
            }
        }


        private void btnToday_Click(object sender, RoutedEventArgs e)
        {
            // Today is a plain date, at midnight.
            SelectedDate = DateTime.Today;
            // Closing the drop-down right after setting the date makes one click on the button
            // finish the selection.
            IsDropDownOpen = false;
        }


        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // A null SelectedDate removes the selection entirely.
            SelectedDate = null;
            IsDropDownOpen = false;
        }
     
        
        //只读时点击文本框直接打开日历
        private void PART_TextBox_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // When the date is editable, a click leaves the text box for typing and does not open
            // the calendar.
            if (IsDateReadOnly)
            {
                this.IsDropDownOpen = true;
            }
        }


        //日历关闭后取消文本框中的文字选中
        private void DatePicker_CalendarClosed(object sender, RoutedEventArgs e)
        {
            if (IsDateReadOnly)
            {
                // The text box is the template part PART_TextBox. Selecting zero characters at
                // position 0 removes any highlight left after the calendar closes.
                DatePickerTextBox _textBox = Template.FindName("PART_TextBox", this) as DatePickerTextBox;
                _textBox.Select(0, 0);
            }
        }
    }
}
