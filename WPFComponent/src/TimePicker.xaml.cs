/*
 * Lets the user choose a date and a time. The value is kept as the nullable SelectedTime and
 * mirrored into six zero-padded string properties: Year, Month, Day, Hour, Minute and Second. When
 * the user edits a part box and it loses focus, that part is clamped to its range and SelectedTime
 * is rebuilt by parsing the six strings as yyyyMMddHHmmss. Setting SelectedTime splits the value
 * back into the strings through UpdateTimeText. A popup holds a Calendar and three time boxes,
 * which are loaded from SelectedTime when the popup opens and written back only by the OK button.
 * SetSkinType recolours the calendar and swaps the button images for the red, green or blue skin.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using WPFComponent.Common;
using WPFComponent.Model;
using System.ComponentModel;
namespace WPFComponent
{
    /// <summary>
    /// TimePicker.xaml 的交互逻辑
    /// </summary>
    public partial class TimePicker : UserControl, ISkinable
    {
        #region TimePicker公共属性

        /// <summary>
        /// Shows or hides the time display. UpdateTimeText and gridRoot_Loaded set it to Visible
        /// when SelectedTime has a value and to Hidden when it is null.
        /// </summary>
        [Category("Time")]
        public Visibility TimeVisibility
        {
            get { return (Visibility)GetValue(TimeVisibilityProperty); }
            set { SetValue(TimeVisibilityProperty, value); }
        }
        /// <summary>
        /// The default is Visible even though SelectedTime starts as null, so gridRoot_Loaded hides
        /// the display once the control loads.
        /// </summary>
        public static readonly DependencyProperty TimeVisibilityProperty =
            DependencyProperty.Register("TimeVisibility", typeof(Visibility), typeof(TimePicker), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// DatePicker控件中,数据表题区的背景颜色,请谨慎修改
        /// </summary>
        [Category("Calendar")]
        public Brush HeaderColor
        {
            get { return (Brush)GetValue(HeaderColorProperty); }
            set { SetValue(HeaderColorProperty, value); }
        }
        public static readonly DependencyProperty HeaderColorProperty =
            DependencyProperty.Register("HeaderColor", typeof(Brush), typeof(TimePicker), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(217, 50, 57))));


        /// <summary>
        /// DatePicker控件中选中日期的颜色
        /// </summary>
        [Category("Calendar")]
        public Brush HoverColor
        {
            get { return (Brush)GetValue(HoverColorProperty); }
            set { SetValue(HoverColorProperty, value); }
        }
        public static readonly DependencyProperty HoverColorProperty =
            DependencyProperty.Register("HoverColor", typeof(Brush), typeof(TimePicker), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(186, 221, 233))));



        /// <summary>
        /// 鼠标停留在可选中日期上的背景色
        /// </summary>
        [Category("Calendar")]
        public Brush SelectedColor
        {
            get { return (Brush)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Brush), typeof(TimePicker), new PropertyMetadata(new SolidColorBrush(Color.FromRgb(217, 50, 57))));


        /// <summary>
        /// 今天这个日期的自定义颜色
        /// </summary>
        [Category("Calendar")]
        public Brush TodayColor
        {
            get { return (Brush)GetValue(TodayColorProperty); }
            set { SetValue(TodayColorProperty, value); }
        }
        public static readonly DependencyProperty TodayColorProperty =
            DependencyProperty.Register("TodayColor", typeof(Brush), typeof(TimePicker), new PropertyMetadata(new SolidColorBrush(Colors.Gray)));


        /// <summary>
        /// DatePicker控件中展开部分的图片
        /// </summary>
        [Category("Expand")]
        public ImageSource ExpandPic
        {
            get { return (ImageSource)GetValue(ExpandPicProperty); }
            set { SetValue(ExpandPicProperty, value); }
        }
        /// <summary>
        /// Starts as null. The static constructor passes this field by ref to
        /// Utility.InitImageSourceProperty, together with the property name and a default image
        /// name.
        /// </summary>
        public static readonly DependencyProperty ExpandPicProperty = null;


        /// <summary>
        /// DatePicker控件中清空按钮按钮的自定义图片
        /// </summary>
        [Category("Clear")]
        public ImageSource ClearPic
        {
            get { return (ImageSource)GetValue(ClearPicProperty); }
            set { SetValue(ClearPicProperty, value); }
        }
        /// <summary>
        /// Set up in the static constructor in the same way as ExpandPicProperty.
        /// </summary>
        public static readonly DependencyProperty ClearPicProperty = null;

        /// <summary>
        /// 选中的时间
        /// </summary>
        [Category("Time")]
        public DateTime? SelectedTime
        {
            get { return (DateTime?)GetValue(SelectedTimeProperty); }
            set {
                SetValue(SelectedTimeProperty, value);
                // The change callback already calls UpdateTimeText when the value really changes.
                // This direct call also runs when the same value is assigned again. A binding, or
                // a direct SetValue call, skips this setter and relies on the callback alone.
                UpdateTimeText(value);
            }
        }
        /// <summary>
        /// Defaults to null, so a new control starts with its time display hidden.
        /// SelectedTimePropertyChanged pushes each new value into the part strings.
        /// </summary>
        public static readonly DependencyProperty SelectedTimeProperty =
            DependencyProperty.Register("SelectedTime", typeof(DateTime?), typeof(TimePicker), new PropertyMetadata(null, new PropertyChangedCallback(SelectedTimePropertyChanged)));


        /// <summary>
        /// Popup弹出方向
        /// </summary>
        [Category("Popup")]
        public PlacementMode PopupPlacement
        {
            get { return (PlacementMode)GetValue(PopupPlacementProperty); }
            set { SetValue(PopupPlacementProperty, value); }
        }
        public static readonly DependencyProperty PopupPlacementProperty =
            DependencyProperty.Register("PopupPlacement", typeof(PlacementMode), typeof(TimePicker), new PropertyMetadata(PlacementMode.Top));
        /// <summary>
        /// 年份
        /// </summary>
        public string Year
        {
            get { return (string)GetValue(StrYearProperty); }
            set { SetValue(StrYearProperty, value); }
        }
        /// <summary>
        /// Each part string must keep a fixed width, because UpdateSelectedTime and GetDefaultTime
        /// join the parts and parse the result as yyyyMMddHHmmss. Year needs four digits and the
        /// others two. With the defaults, a fresh control builds 1900-01-01 00:00:00.
        /// </summary>
        public static readonly DependencyProperty StrYearProperty =
            DependencyProperty.Register("Year", typeof(string), typeof(TimePicker), new PropertyMetadata("1900"));


        /// <summary>
        /// 月
        /// </summary>
        public string Month
        {
            get { return (string)GetValue(StrMonthProperty); }
            set { SetValue(StrMonthProperty, value); }
        }
        public static readonly DependencyProperty StrMonthProperty =
            DependencyProperty.Register("Month", typeof(string), typeof(TimePicker), new PropertyMetadata("01"));


        /// <summary>
        /// 日
        /// </summary>
        public string Day
        {
            get { return (string)GetValue(StrDayProperty); }
            set { SetValue(StrDayProperty, value); }
        }
        public static readonly DependencyProperty StrDayProperty =
            DependencyProperty.Register("Day", typeof(string), typeof(TimePicker), new PropertyMetadata("01"));


        /// <summary>
        /// 小时
        /// </summary>
        public string Hour
        {
            get { return (string)GetValue(StrHoursProperty); }
            set { SetValue(StrHoursProperty, value); }
        }
        /// <summary>
        /// Holds the hour in 24-hour form, because it is parsed with the HH pattern and written
        /// with D2.
        /// </summary>
        public static readonly DependencyProperty StrHoursProperty =
            DependencyProperty.Register("Hour", typeof(string), typeof(TimePicker), new PropertyMetadata("00"));


        /// <summary>
        /// 分钟
        /// </summary>
        public string Minute
        {
            get { return (string)GetValue(StrMinuteProperty); }
            set { SetValue(StrMinuteProperty, value); }
        }
        public static readonly DependencyProperty StrMinuteProperty =
            DependencyProperty.Register("Minute", typeof(string), typeof(TimePicker), new PropertyMetadata("00"));



        /// <summary>
        /// 秒
        /// </summary>
        public string Second
        {
            get { return (string)GetValue(StrSecondProperty); }
            set { SetValue(StrSecondProperty, value); }
        }
        public static readonly DependencyProperty StrSecondProperty =
            DependencyProperty.Register("Second", typeof(string), typeof(TimePicker), new PropertyMetadata("00"));


        /// <summary>
        /// 只读
        /// </summary>
        [Category("IsTimeReadOnly")]
        public bool IsTimeReadOnly
        {
            get { return (bool)GetValue(IsTimeReadOnlyProperty); }
            set { SetValue(IsTimeReadOnlyProperty, value); }
        }
        /// <summary>
        /// When true, a left-button release on the date display opens the popup (see
        /// tbCalendar_MouseLeftButtonUp).
        /// </summary>
        public static readonly DependencyProperty IsTimeReadOnlyProperty =
            DependencyProperty.Register("IsTimeReadOnly", typeof(bool), typeof(TimePicker), new PropertyMetadata(true));



        /// <summary>
        /// These three flags tell the up and down arrow buttons which popup box to step. Exactly
        /// one of them is true at any time. Seconds are the target until a time box loses focus.
        /// </summary>
        private bool _isHour = false;
        private bool _isMinute = false;
        private bool _isSecond = true;
        /// <summary>
        /// 是否保存时间
        /// </summary>
        private bool _isSaveTime = true;
        public bool IsSaveTime { get { return _isSaveTime; } set { _isSaveTime = value; } }

        /// <summary>
        /// 点击OK按钮是否点击
        /// </summary>
        private bool _isOKBtnClick = false;
        public bool IsOKBtnClick { get { return _isOKBtnClick; } set { _isOKBtnClick = value; } }

        /// <summary>
        /// 检验日期的委托
        /// </summary>
        private CheckDateTimeHandler _checkDateTime;
        public CheckDateTimeHandler CheckDateTime { get { return _checkDateTime; } set { _checkDateTime = value; } }

        /// <summary>
        /// Invoked from popCalendar_Closed every time the popup closes, including the close that
        /// btnOk_Click triggers.
        /// </summary>
        private Action _popupClosed;
        public Action PopupClosed { get { return _popupClosed; } set { _popupClosed = value; } }
        #endregion

        #region 构造函數
        /// <summary>
        /// ChangeOKButton indexes Resources.MergedDictionaries[1], so InitializeComponent must load
        /// the XAML resources first. The red OK images set here match the Red branch of
        /// SetSkinType. The arrow images stay null until SetSkinType is called.
        /// </summary>
        public TimePicker()
        {
            InitializeComponent();
            GlobalInfo.SetCurrentLanguage(Resources);
            ChangeOKButton("btn_red_state_01.png", "btn_red_state_02.png", "btn_red_state_03.png");

        }

        /// <summary>
        /// Runs once for the type, before ExpandPicProperty or ClearPicProperty are first used, and
        /// registers both image properties.
        /// </summary>
        static TimePicker()
        {
            Utility.InitImageSourceProperty(ref ExpandPicProperty, "ExpandPic", "cal_icon.png", typeof(TimePicker));
            Utility.InitImageSourceProperty(ref ClearPicProperty, "ClearPic", string.Empty, typeof(TimePicker));
        }
        #endregion

        #region TimePicker事件
        /// <summary>
        /// 点击编辑按钮弹出选项面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDataPicker_Click(object sender, RoutedEventArgs e)
        {
            // Opening the popup raises popCalendar_Opened, which loads the calendar and the time
            // boxes.
            popCalendar.IsOpen = true;
        }

        /// <summary>
        /// 检测年.输入年不合法时只检测赋值日期是否合法并返回最小值1900，合法时返回合法的年
        /// </summary>
        private int CheckYear(int year)
        {
            // Clamps the year to 1900 to 2099. For example, 1850 gives 1900 and 2150 gives 2099.
            // The lower bound is also the year written when the year box holds no number.
            if (year < 1900)
            {
                if (SelectedTime.HasValue)
                {
                    year = SelectedTime.Value.Year;
                }
                year = 1900;
            }
            else if (year > 2099)
            {
                year = 2099;
            }
            return year;
        }
        /// <summary>
        /// 检测月是否合法，返回合法的月
        /// </summary>
        private int CheckMonth(int month)
        {
            // Clamps rather than rejects: 0 gives 1 and 13 gives 12.
            if (month > 12)
            {
                month = 12;
            }
            else if (month < 1)
            {
                month = 1;
            }
            return month;
        }
        /// <summary>
        /// 检测日.是判定是否月份大小合法，2月润年返回29
        /// </summary>
        private int CheckDay(int day, int maxDays)
        {
            // maxDays comes from MonthMaxDays for the year and month already checked. For example,
            // day 31 in February 2023 gives 28, and day 0 gives 1.
            if (day > maxDays)//判定月份天数大小
            {
                day = maxDays;
            }
            else if (day < 1)
            {
                day = 1;
            }
            return day;
        }
        /// <summary>
        /// 检测小时
        /// </summary>
        private int CheckHour(int hour)
        {
            // CheckHour, CheckMinute and CheckSecond clamp rather than wrap: 25 hours gives 23.
            // The arrow buttons wrap instead, so 23 stepped up gives 00.
            if (hour > 23)
            {
                hour = 23;
            }
            else if (hour < 0)
            {
                hour = 0;
            }
            return hour;
        }
        /// <summary>
        /// 检测分钟
        /// </summary>
        private int CheckMinute(int minute)
        {
            if (minute > 59)
            {
                minute = 59;
            }
            else if (minute < 0)
            {
                minute = 0;
            }
            return minute;
        }
        /// <summary>
        /// 检测秒
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        private int CheckSecond(int second)
        {
            if (second > 59)
            {
                second = 59;
            }
            else if (second < 0)
            {
                second = 0;
            }
            return second;
        }
        /// <summary>
        /// 外部手动设置SelectedTime属性，SelectedTime属性固定为非法不可用,返回正确格式的时间
        /// eg 1900/1/1/1/1 ==> 1900/01/01/01/01
        /// </summary>
        public void SetSelectedTime(int year, int month, int day, int hour, int minute, int second)
        {
            // Year and month are checked first because the day limit depends on both. For example,
            // (2024, 2, 31, 25, 70, -5) becomes 2024-02-29 23:59:00. Every part is in range by the
            // time the DateTime is built, so the constructor receives no out-of-range value.
            year = CheckYear(year);
            month = CheckMonth(month);
            int maxDays = MonthMaxDays(year, month);
            day = CheckDay(day, maxDays);
            hour = CheckHour(hour);
            minute = CheckMinute(minute);
            second = CheckSecond(second);
            // Assigning through the property setter also runs UpdateTimeText, so the part strings
            // and the time display follow the new value.
            SelectedTime = new DateTime(year, month, day, hour, minute, second);
        }

        /// <summary>
        /// “现在”按钮获取当前日期赋给用户选择控件
        /// </summary>
        private void btnNowTime_Click(object sender, RoutedEventArgs e)
        {
            // Only fills the popup's boxes and calendar. SelectedTime stays unchanged until OK is
            // clicked.
            DateTime now = DateTime.Now;
            tbSetHours.Text = now.Hour.ToString("D2");
            tbSetMinute.Text = now.Minute.ToString("D2");
            tbSetSecond.Text = now.Second.ToString("D2");

            useCalendar.SelectedDate = now;
            // DisplayDate is moved as well so the calendar shows the month that contains today.
            useCalendar.DisplayDate = now;
        }
        /// <summary>
        /// “OK”按钮确认选中的时间
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // The validation callback only runs when it is set and a calendar date is selected. It
            // receives the calendar date combined with the three time boxes.
            if (CheckDateTime != null)
            {
                if (useCalendar.SelectedDate.HasValue)
                {
                    DateTime checkTime = new DateTime(useCalendar.SelectedDate.Value.Year,
                        useCalendar.SelectedDate.Value.Month, useCalendar.SelectedDate.Value.Day,
                        Convert.ToInt32(tbSetHours.Text), Convert.ToInt32(tbSetMinute.Text), Convert.ToInt32(tbSetSecond.Text));
                    IsSaveTime = CheckDateTime(checkTime);
                }
            }

            // When the calendar has no selected date, only the hour, minute and second are copied,
            // and the date parts keep their earlier values.
            if (IsSaveTime)
            {
                if (useCalendar.SelectedDate.HasValue)
                {
                    Year = string.Format("{0:D4}", useCalendar.SelectedDate.Value.Year);
                    Month = string.Format("{0:D2}", useCalendar.SelectedDate.Value.Month);
                    Day = string.Format("{0:D2}", useCalendar.SelectedDate.Value.Day);
                }

                Hour = string.Format("{0:D2}", Convert.ToInt32(tbSetHours.Text));
                Minute = string.Format("{0:D2}", Convert.ToInt32(tbSetMinute.Text));
                Second = string.Format("{0:D2}", Convert.ToInt32(tbSetSecond.Text));


                // Rebuilds SelectedTime from the six part strings. Its setter then rewrites those
                // strings in the same padded format.
                UpdateSelectedTime();
            }
            // Set before closing so that PopupClosed, called from popCalendar_Closed, sees true.
            // The popup closes even when IsSaveTime is false, and then the popup's values are
            // dropped.
            IsOKBtnClick = true;
            popCalendar.IsOpen = false;
        }

        #region 丢失焦点时触发事件

        /// <summary>
        /// 年份丢失焦点事件
        /// </summary>
        private void tbYear_LostFocus(object sender, RoutedEventArgs e)
        {
            // Text that is not a number resets the year to 1900. That includes digit strings too
            // long for int, where TryParse fails. After a valid year, Day is checked again because
            // February's length depends on the year. For example, Day 29 with Month 02 becomes 28
            // when the year changes from 2024 to 2023.
            System.Windows.Controls.TextBox txtYear = sender as System.Windows.Controls.TextBox;
            int year;
            if (int.TryParse(txtYear.Text, out year))
            {
                year = CheckYear(year);
                Year = year.ToString("D4");
                int month = Convert.ToInt32(Month);
                int maxDays = MonthMaxDays(year, month);
                int day = Convert.ToInt32(Day);
                day = CheckDay(day, maxDays);
                Day = day.ToString("D2");
            }
            else
            {
                Year = "1900";
            }
            // Runs in both branches, so every lost focus rebuilds SelectedTime, and the time
            // display becomes visible even if it was hidden.
            UpdateSelectedTime();
        }
        /// <summary>
        /// 月份失去焦点事件
        /// </summary>
        private void tbMonth_LostFocus(object sender, RoutedEventArgs e)
        {
            // The month also limits the day. For example, Day 31 with a month typed as 4 becomes
            // 30. Text that is not a number resets the month to 01 without checking the day again.
            System.Windows.Controls.TextBox txtMonth = sender as System.Windows.Controls.TextBox;
            int month;
            if (int.TryParse(txtMonth.Text, out month))
            {
                int year = Convert.ToInt32(Year);
                month = CheckMonth(month);
                Month = month.ToString("D2");
                int maxDays = MonthMaxDays(year, month);
                int day = Convert.ToInt32(Day);
                day = CheckDay(day, maxDays);
                Day = day.ToString("D2");
            }
            else
            {
                Month = "01";
            }
            UpdateSelectedTime();
        }
        /// <summary>
        /// 日丢失焦点事件
        /// </summary>
        private void tbDay_LostFocus(object sender, RoutedEventArgs e)
        {
            // The day limit is computed from the current Year and Month strings before the typed
            // day is read.
            System.Windows.Controls.TextBox txtDay = sender as System.Windows.Controls.TextBox;
            int year = Convert.ToInt32(Year);
            int month = Convert.ToInt32(Month);
            int maxDays = MonthMaxDays(year, month);
            int day;
            if (int.TryParse(txtDay.Text, out day))
            {
                day = CheckDay(day, maxDays);
                Day = day.ToString("D2");
            }
            else
            {
                Day = "01";
            }
            UpdateSelectedTime();
        }
        /// <summary>
        /// 时丢失焦点事件
        /// </summary>
        private void tbHours_LostFocus(object sender, RoutedEventArgs e)
        {
            // The hour, minute and second boxes follow one pattern: a number is clamped and padded
            // to two digits, anything else becomes 00, and SelectedTime is rebuilt.
            System.Windows.Controls.TextBox txtHour = sender as System.Windows.Controls.TextBox;
            int hour;
            if (int.TryParse(txtHour.Text, out hour))
            {
                hour = CheckHour(hour);
                Hour = hour.ToString("D2");
            }
            else
            {
                Hour = "00";
            }
            UpdateSelectedTime();
        }

        /// <summary>
        /// 分丢失焦点事件
        /// </summary>
        private void tbMinute_LostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox txtMinute = sender as System.Windows.Controls.TextBox;
            int minute;
            if (int.TryParse(txtMinute.Text, out minute))
            {
                minute = CheckMinute(minute);
                Minute = minute.ToString("D2");
            }
            else
            {
                Minute = "00";
            }
            UpdateSelectedTime();
        }
        /// <summary>
        /// 秒丢失焦点事件
        /// </summary>
        private void tbSecond_LostFocus(object sender, RoutedEventArgs e)
        {
            System.Windows.Controls.TextBox txtSecond = sender as System.Windows.Controls.TextBox;
            int second;
            if (int.TryParse(txtSecond.Text, out second))
            {
                second = CheckSecond(second);
                Second = second.ToString("D2");
            }
            else
            {
                Second = "00";
            }
            UpdateSelectedTime();
        }

        /// <summary>
        /// 当输入框SetHour失去焦点的时候时，判断当前是小时
        /// </summary>
        private void tbSetHours_LostFocus(object sender, RoutedEventArgs e)
        {
            // Focus moving from this box to an arrow button raises this handler first, so the flag
            // already points at hours when the arrow's Click handler reads it. Only the popup text
            // changes here; the value reaches Hour only through OK.
            _isHour = true;
            _isMinute = false;
            _isSecond = false;
            int hour;
            if (int.TryParse(tbSetHours.Text, out hour))
            {
                hour = CheckHour(hour);
                tbSetHours.Text = hour.ToString("D2");
            }
            else
            {
                tbSetHours.Text = "00";
            }
        }
        /// <summary>
        /// 当输入框SetMinute失去焦点的时候时，判断当前是分钟
        /// </summary>
        private void tbSetMinute_LostFocus(object sender, RoutedEventArgs e)
        {
            // Makes minutes the arrow target and normalises the box, as tbSetHours_LostFocus does
            // for hours.
            _isHour = false;
            _isMinute = true;
            _isSecond = false;
            int minute;
            if (int.TryParse(tbSetMinute.Text, out minute))
            {
                minute = CheckMinute(minute);
                tbSetMinute.Text = minute.ToString("D2");
            }
            else
            {
                tbSetMinute.Text = "00";
            }
        }
        /// <summary>
        ///  当输入框SetSecond失去焦点的时候时，判断当前是秒
        /// </summary>
        private void tbSetSecond_LostFocus(object sender, RoutedEventArgs e)
        {
            // Makes seconds the arrow target and normalises the box.
            _isHour = false;
            _isMinute = false;
            _isSecond = true;
            int second;
            if (int.TryParse(tbSetSecond.Text, out second))
            {
                second = CheckSecond(second);
                tbSetSecond.Text = second.ToString("D2");
            }
            else
            {
                tbSetSecond.Text = "00";
            }
        }
        #endregion
        #region 输入检测事件

        private void textBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // This cancels any typed text containing a non-digit, so signs, spaces and separators
            // are never typed. It does not cover pasted text, which the LostFocus handlers treat
            // as empty when it is not a number.
            Regex re = new Regex("[^0-9]");
            e.Handled = re.IsMatch(e.Text);
        }
        #endregion

        private void useCalendar_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A Calendar's CalendarItem can keep the mouse captured after a date is clicked.
            // Releasing the capture on mouse up lets the next click reach the OK, Now or arrow
            // buttons directly.
            if (Mouse.Captured is CalendarItem)
            {
                Mouse.Capture(null);
            }
        }
        /// <summary>
        /// 上箭头功能：小时或分钟或秒
        /// </summary>
        private void btnUpArrow_click(object sender, RoutedEventArgs e)
        {
            // Steps the box chosen by the focus flags, wrapping 23 to 00 for hours and 59 to 00
            // for minutes and seconds. An empty box is left unchanged.
            if (_isHour)
            {
                if (!string.IsNullOrEmpty(tbSetHours.Text))
                {
                    int hour = Convert.ToInt32(tbSetHours.Text);
                    hour++;
                    if (hour >= 24)
                    {
                        hour = 0;
                    }
                    tbSetHours.Text = hour.ToString("D2");
                }
            }
            else if (_isMinute)
            {
                if (!string.IsNullOrEmpty(tbSetMinute.Text))
                {
                    int minute = Convert.ToInt32(tbSetMinute.Text);
                    minute++;
                    if (minute >= 60)
                    {
                        minute = 0;
                    }
                    tbSetMinute.Text = minute.ToString("D2");
                }
            }
            else if (_isSecond)
            {
                if (!string.IsNullOrEmpty(tbSetSecond.Text))
                {
                    int second = Convert.ToInt32(tbSetSecond.Text);
                    second++;
                    if (second >= 60)
                    {
                        second = 0;
                    }
                    tbSetSecond.Text = second.ToString("D2");
                }
            }
        }

        /// <summary>
        /// 更新时间
        /// </summary>
        private void UpdateSelectedTime()
        {
            // Joins the parts in fixed widths, for example "2024"+"02"+"29"+"13"+"05"+"09" gives
            // "20240229130509", which parses as 2024-02-29 13:05:09. Invariant culture keeps the
            // parse independent of the user's regional settings. The parse throws if a part has
            // the wrong width or the date does not exist.
            StringBuilder strTime = new StringBuilder();
            strTime.Append(Year);
            strTime.Append(Month);
            strTime.Append(Day);

            strTime.Append(Hour);
            strTime.Append(Minute);
            strTime.Append(Second);

            // The setter runs UpdateTimeText, which writes the parts back and makes the time
            // display visible.
            SelectedTime = DateTime.ParseExact(strTime.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获得当前默认时间
        /// </summary>
        private DateTime GetDefaultTime()
        {
            // Builds a DateTime in the same way as UpdateSelectedTime but does not store it. After
            // btnClear_Click, the parts still hold the cleared time, so the popup reopens at that
            // time. A fresh control opens at 1900-01-01 00:00:00.
            StringBuilder strTime = new StringBuilder();
            strTime.Append(Year);
            strTime.Append(Month);
            strTime.Append(Day);

            strTime.Append(Hour);
            strTime.Append(Minute);
            strTime.Append(Second);

            DateTime now = DateTime.ParseExact(strTime.ToString(), "yyyyMMddHHmmss", System.Globalization.CultureInfo.InvariantCulture);
            return now;
        }

        /// <summary>
        /// WPF calls this only when the stored value actually changes. A null NewValue stays null
        /// after the as-cast, which hides the time display.
        /// </summary>
        private static void SelectedTimePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            TimePicker tp = d as TimePicker;
            if (tp != null)
            {
                DateTime? newValue = e.NewValue as DateTime?;
                tp.UpdateTimeText(newValue);
            }
        }

        /// <summary>
        /// 内部为了同步属性而用的
        /// </summary>
        /// <param name="time">选中的时间</param>
        public void UpdateTimeText(DateTime? time)
        {
            // Null only hides the time display; the part strings keep their last values, which
            // GetDefaultTime later reads.
            if (time.HasValue)
            {
                TimeVisibility = Visibility.Visible;
                Year = time.Value.Year.ToString("D4");              //4位数
                Month = time.Value.Month.ToString("D2");            //2位数
                Day = time.Value.Day.ToString("D2");                //2位数

                Hour = time.Value.Hour.ToString("D2");              //24小时制
                Minute = time.Value.Minute.ToString("D2");
                Second = time.Value.Second.ToString("D2");
            }
            else
            {
                TimeVisibility = Visibility.Hidden;
            }
        }
        /// <summary>
        /// 下箭头功能：小时或分钟或秒
        /// </summary>
        private void btnDownArrow_click(object sender, RoutedEventArgs e)
        {
            // The counterpart of btnUpArrow_click: it wraps 00 to 23 for hours and 00 to 59 for
            // minutes and seconds, and leaves an empty box unchanged.
            if (_isHour)
            {
                if (!string.IsNullOrEmpty(tbSetHours.Text))
                {
                    int hour = Convert.ToInt32(tbSetHours.Text);
                    hour--;
                    if (hour < 0)
                    {
                        hour = 23;
                    }
                    tbSetHours.Text = hour.ToString("D2");
                }
            }
            else if (_isMinute)
            {
                if (!string.IsNullOrEmpty(tbSetMinute.Text))
                {
                    int minute = Convert.ToInt32(tbSetMinute.Text);
                    minute--;
                    if (minute < 0)
                    {
                        minute = 59;
                    }
                    tbSetMinute.Text = minute.ToString("D2");
                }
            }
            else if (_isSecond)
            {
                if (!string.IsNullOrEmpty(tbSetSecond.Text))
                {
                    int second = Convert.ToInt32(tbSetSecond.Text);
                    second--;
                    if (second < 0)
                    {
                        second = 59;
                    }
                    tbSetSecond.Text = second.ToString("D2");
                }
            }
        }

        /// <summary>
        /// 获取该年某月有多少天的方法
        /// </summary>
        public int MonthMaxDays(int year, int month)
        {
            // Uses the Gregorian leap-year rule. For example, 2024 and 2000 give 29 days for
            // February, while 1900 gives 28 because it is divisible by 100 but not by 400. Any
            // month value other than 2, 4, 6, 9 or 11 falls to the default of 31.
            int day = 31; //31天
            bool isLeapYear = (year % 4 == 0 && year % 100 != 0) || (year % 400 == 0);//闰年
            switch (month)
            {
                case 2: day = isLeapYear ? 29 : 28; break;//2月有28或29天
                case 4: case 6: case 9: case 11: day = 30; break;//4月，6月，9月，11月有30天
                default: break;//1月，3月，5月，7月，8月，10月，12月有31天
            }
            return day;
        }

        /// <summary>
        /// 当开始监听用户按下鼠标左键，选择不同的日期时触发，比如按OK日期控件里面又隐藏又显示
        /// time里面会在点OK按钮时发生变化，所以这里的变动不会影响到TextBox中实际显示的值
        /// </summary>
        private void useCalendar_DisplayDateChanged(object sender, CalendarDateChangedEventArgs e)
        {
            // When the user moves the calendar to another month, the selected day is carried into
            // that month and clamped to its length. For example, a selection of 31 January 2023
            // followed by a move to February 2023 selects 28 February 2023.
            if (useCalendar.SelectedDate.HasValue)
            {
                string year = string.Format("{0:D4}", useCalendar.DisplayDate.Year);
                string month = string.Format("{0:D2}", useCalendar.DisplayDate.Month);
                string day = string.Empty;
                // When the selected and displayed values are already equal, nothing is reassigned.
                // That is what ends the handler when it runs again after the DisplayDate
                // assignment below.
                if (useCalendar.SelectedDate.Value.ToString().Equals(useCalendar.DisplayDate.ToString()))
                {
                    day = string.Format("{0:D2}", useCalendar.DisplayDate.Day);
                }
                else
                {
                    int maxDays = MonthMaxDays(useCalendar.DisplayDate.Year, useCalendar.DisplayDate.Month);
                    if (useCalendar.SelectedDate.Value.Day > maxDays)
                    {
                        day = maxDays.ToString("D2");
                    }
                    else
                    {
                        day = useCalendar.SelectedDate.Value.Day.ToString("D2");
                    }
                    StringBuilder strTime = new StringBuilder();
                    strTime.Append(year);
                    strTime.Append(month);
                    strTime.Append(day);
                    // Both dates are set to the same value, for example parsed from "20230228".
                    // Any further DisplayDateChanged call then takes the equal branch above.
                    useCalendar.SelectedDate = DateTime.ParseExact(strTime.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                    useCalendar.DisplayDate = DateTime.ParseExact(strTime.ToString(), "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }

        private void tbCalendar_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // With IsTimeReadOnly false, clicking the date display leaves the popup closed.
            if (IsTimeReadOnly)
            {
                popCalendar.IsOpen = true;
            }
        }

        private void popCalendar_Closed(object sender, EventArgs e)
        {
            // Runs for every close of popCalendar, whether through OK or not. Callers can tell the
            // two cases apart through IsOKBtnClick.
            if (PopupClosed != null)
            {
                PopupClosed();
            }
        }

        /// <summary>
        /// 编辑弹出选项时间面板后自动选中当前状态的时间面板
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void popCalendar_Opened(object sender, EventArgs e)
        {
            // Cleared on every open, so IsOKBtnClick reflects only the current popup session.
            IsOKBtnClick = false;
            DateTime time;

            if (!SelectedTime.HasValue)
            {
                time = GetDefaultTime();
            }
            else
            {
                time = SelectedTime.Value;
            }

            // SelectedDate is set before DisplayDate. If DisplayDateChanged runs, the two values
            // already match and nothing else is reassigned.
            useCalendar.SelectedDate = time;
            useCalendar.DisplayDate = time;
            tbSetHours.Text = time.Hour.ToString("D2");
            tbSetMinute.Text = time.Minute.ToString("D2");
            tbSetSecond.Text = time.Second.ToString("D2");
            // Resets the view, so a year or decade view left over from the previous session does
            // not persist.
            useCalendar.DisplayMode = CalendarMode.Month; //重新选择时间的时候，都是月份为初始值
        }
        /// <summary>
        /// 隐藏时间面板处理的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // The property callback does not run while SelectedTime keeps its default null, so
            // visibility is set here when the control loads.
            if (SelectedTime.HasValue)
            {
                TimeVisibility = Visibility.Visible;
            }
            else
            {
                TimeVisibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// 清空按钮清空文本框中的信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClear_Click(object sender, RoutedEventArgs e)
        {
            // Setting null goes through the setter and the callback, which hide the time display.
            // The part strings keep the cleared time.
            SelectedTime = null;
        }
        #endregion

         #region 设置皮肤

        /// <summary>
        /// 更换OK按钮的图片
        /// </summary>
        private void ChangeOKButton(string normalPic, string hoverPic, string pressedPic)
        {
            // Builds pack URIs into the WPFComponent assembly's Resources folder.
            // MergedDictionaries[1] needs at least two merged dictionaries, otherwise the indexer
            // throws. The null check only covers a null entry at that position.
            string resAdd = "pack://Application:,,,/WPFComponent;Component/Resources/";
            ResourceDictionary dic = this.Resources.MergedDictionaries[1];
            if (dic != null)
            {
                Uri tempUri = new Uri(resAdd + normalPic);
                // Replaces the bitmap stored under each of the three keys, one each for the
                // normal, hover and pressed states of the OK button.
                dic["NormalButtonPic"] = new BitmapImage(tempUri);

                tempUri = new Uri(resAdd + hoverPic);
                dic["HoverButtonPic"] = new BitmapImage(tempUri);

                tempUri = new Uri(resAdd + pressedPic);
                dic["PressedButtonPic"] = new BitmapImage(tempUri);
            }
        }

        /// <summary>
        /// 更换上箭头按钮的背景图片
        /// </summary>
        private void ChangeUpButton(string hoverPicName, string pressedPicName)
        {
            // Stores the hover and pressed images in dependency properties, using image names that
            // are resolved by Utility.CreateImageSource.
            HoverUpImage = Utility.CreateImageSource(hoverPicName);
            PressedUpImage = Utility.CreateImageSource(pressedPicName);
        }

        /// <summary>
        /// 更换下箭头按钮的背景图片
        /// </summary>
        private void ChangeDownButton(string hoverPicName, string pressedPicName)
        {
            HoverDownImage = Utility.CreateImageSource(hoverPicName);
            PressedDownImage = Utility.CreateImageSource(pressedPicName);
        }

        /// <summary>
        /// The four arrow image properties have no default value and stay null until SetSkinType is
        /// called with Red, Green or Blue.
        /// </summary>
        public ImageSource HoverUpImage
        {
            get { return (ImageSource)GetValue(HoverUpImageProperty); }
            set { SetValue(HoverUpImageProperty, value); }
        }
        public static readonly DependencyProperty HoverUpImageProperty =
            DependencyProperty.Register("HoverUpImage", typeof(ImageSource), typeof(TimePicker), new PropertyMetadata());

        public ImageSource PressedUpImage
        {
            get { return (ImageSource)GetValue(PressedUpImageProperty); }
            set { SetValue(PressedUpImageProperty, value); }
        }
        public static readonly DependencyProperty PressedUpImageProperty =
            DependencyProperty.Register("PressedUpImage", typeof(ImageSource), typeof(TimePicker), new PropertyMetadata());

        public ImageSource HoverDownImage
        {
            get { return (ImageSource)GetValue(HoverDownImageProperty); }
            set { SetValue(HoverDownImageProperty, value); }
        }
        public static readonly DependencyProperty HoverDownImageProperty =
            DependencyProperty.Register("HoverDownImage", typeof(ImageSource), typeof(TimePicker), new PropertyMetadata());

        public ImageSource PressedDownImage
        {
            get { return (ImageSource)GetValue(PressedDownImageProperty); }
            set { SetValue(PressedDownImageProperty, value); }
        }
        public static readonly DependencyProperty PressedDownImageProperty =
            DependencyProperty.Register("PressedDownImage", typeof(ImageSource), typeof(TimePicker), new PropertyMetadata());


        /// <summary>
        /// The header and selected colours are always set from the skin colour. The images change
        /// only for Red, Green and Blue; any other SkinType keeps the previous images. The method
        /// always returns 0.
        /// </summary>
        public int SetSkinType(SkinType skinType)
        {
            Color skinColor = SkinUtility.GetSkinColor(skinType);
            this.HeaderColor = new SolidColorBrush(skinColor);
            this.SelectedColor = new SolidColorBrush(skinColor);


            // folder1 holds the green images and folder2 the blue ones. The OK-button images sit
            // in the same subfolder under a shared parent, given by folder3 and folder4. The red
            // skin uses file names at the root of Resources.
            string folder1 = "绿色/";
            string folder2 = "蓝色/";

            string folder3 = "主命令按钮/" + folder1;
            string folder4 = "主命令按钮/" + folder2;

            string pic1 = "默认.png";
            string pic2 = "悬停.png";
            string pic3 = "点中.png";

            string upPic1 = "weitao_03.png";
            string upPic2 = "weitao_05.png";
            string downPic1 = "weitao_04.png";
            string downPic2 = "weitao_06.png";

            if (skinType == SkinType.Red)
            {
                ChangeOKButton("btn_red_state_01.png", "btn_red_state_02.png", "btn_red_state_03.png");
                ChangeUpButton(upPic1, upPic2);
                ChangeDownButton(downPic1, downPic2);
            }
            else if (skinType == SkinType.Green)
            {
                ChangeOKButton(folder3 + pic1, folder3 + pic2, folder3 + pic3);
                ChangeUpButton(folder1 + upPic1, folder1 + upPic2);
                ChangeDownButton(folder1 + downPic1, folder1 + downPic2);
            }
            else if (skinType == SkinType.Blue)
            {
                ChangeOKButton(folder4 + pic1, folder4 + pic2, folder4 + pic3);
                ChangeUpButton(folder2 + upPic1, folder2 + upPic2);
                ChangeDownButton(folder2 + downPic1, folder2 + downPic2);
            }


            return 0;
        }
        #endregion
    }
}
