/*
 * Holds the skin lookup helpers used by the dialogs, a small label data holder and a
 * change-notification base class. SkinUtility turns a SkinType into colors and into lists of
 * images or brushes. To build a list, it extends a folder prefix with a Green or Blue subfolder,
 * joins it to each file name in a fixed order, and loads each path through Utility. Callers read
 * the returned lists by position, so the order of the name lists is part of what they rely on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.ComponentModel;
using WPFComponent.Common;

namespace WPFComponent.Model
{
    public class SkinUtility
    {
        /// <summary>
        /// Subfolder suffixes added by GetPicPrefix; skins other than Green and Blue, such as Red,
        /// use the base folder directly.
        /// </summary>
        public const string GREEN = "绿色/";
        public const string BLUE = "蓝色/";
        public const string MAIN_CMD_PATH = "主命令按钮/";
        public const string AUX_CMD_PATH = "副命令按钮/";

        /// <summary>
        /// File names shared by the button folders; their order in the lists below fixes the
        /// indexes callers read.
        /// </summary>
        public const string NORMAL_BUTTON_PIC = "默认.png";
        public const string FOCUSED_BUTTON_PIC = "焦点.png";
        public const string HOVER_BUTTON_PIC = "悬停.png";
        public const string PRESSED_BUTTON_PIC = "点中.png";
        public const string DISABLED_BUTTON_PIC = "置灰.png";
        
        public static Color GetSkinColor(SkinType skinType)
        {
            // Red, RGB 217,50,57, is the fallback for every skin other than Blue and Green.
            Color color = Color.FromRgb(217, 50, 57);
            if(skinType == SkinType.Blue)
            {
                color = Color.FromRgb(63, 133, 228);
            }
            else if(skinType == SkinType.Green)
            {
                color = Color.FromRgb(8, 145, 143);
            }
            return color; 
        }

        public static Color GetHoverSkinColor(SkinType skinType)
        {
            Color color = GetSkinColor(skinType);
            // Hover and pressed variants pass the base color and 32 to Utility's BrightColor and
            // DarkColor helpers.
            color = Utility.BrightColor(color, 32);
            return color;
        }

        public static Color GetPressedSkinColor(SkinType skinType)
        {
            Color color = GetSkinColor(skinType);
            color = Utility.DarkColor(color, 32);
            return color;
        }

        public static List<ImageSource> GetCloseImageList(SkinType skinType)
        {
            // The close images have their own folder and file names; the result has three entries,
            // read by callers as indexes 0, 1 and 2.
            string closePath = "FormBorder控件/Button图标/";
            var buttonPicList = new List<string>() { "关闭1.png", "关闭3.png", "关闭4.png" };
            return GetPicButtonImageList(closePath, skinType, buttonPicList);            
        }

        public static List<ImageSource> GetMainButtonImageList(SkinType skinType)
        {
            return GetPicButtonImageList(MAIN_CMD_PATH, skinType);
        }
        
        public static List<ImageSource> GetPicButtonImageList(string buttonPrefix, SkinType skinType)
        {
            // Three images in the order normal, hover, pressed; the focused and disabled names are
            // left out.
            var picNameList = new List<string>(){NORMAL_BUTTON_PIC, HOVER_BUTTON_PIC, PRESSED_BUTTON_PIC};
            return GetPicButtonImageList(buttonPrefix, skinType, picNameList);
        }

        /// <summary>
        /// Each name gives one entry in the same order, so the result is as long as picNameList.
        /// Example: MAIN_CMD_PATH with Blue makes the first path MAIN_CMD_PATH + BLUE +
        /// NORMAL_BUTTON_PIC.
        /// </summary>
        public static List<ImageSource> GetPicButtonImageList(string buttonPrefix, SkinType skinType, List<string> picNameList)
        {
            List<ImageSource> result = new List<ImageSource>();
            buttonPrefix = GetPicPrefix(buttonPrefix, skinType);
            foreach (var picName in picNameList)
            {
                var url = buttonPrefix + picName;
                var image = Utility.CreateImageSource(url);
                result.Add(image);
            }
            return result;
        }

        public static List<Brush> GetMainButtonBrushList(SkinType skinType)
        {
            return GetButtonBrushList(MAIN_CMD_PATH, skinType);
        }

        public static List<Brush> GetAuxButtonBrushList(SkinType skinType)
        {
            return GetButtonBrushList(AUX_CMD_PATH, skinType);
        }

        public static List<Brush> GetButtonBrushList(string buttonPrefix, SkinType skinType)
        {
            // Five brushes: normal, focused, hover, pressed, disabled, at indexes 0 to 4.
            var picNameList = new List<string>() { NORMAL_BUTTON_PIC, FOCUSED_BUTTON_PIC, HOVER_BUTTON_PIC, PRESSED_BUTTON_PIC, DISABLED_BUTTON_PIC };
            return GetButtonBrushList(buttonPrefix, skinType, picNameList);
        }

        public static List<Brush> GetButtonBrushList(string buttonPrefix, SkinType skinType, List<string> picNameList)
        {
            List<Brush> result = new List<Brush>();
            buttonPrefix = GetPicPrefix(buttonPrefix, skinType);
            foreach (var picName in picNameList)
            {
                var url = buttonPrefix + picName;
                // Same flow as GetPicButtonImageList, except that each path becomes a Brush
                // through Utility.CreateImageBrush.
                var image = Utility.CreateImageBrush(url);
                result.Add(image);
            }
            return result;
        }

        /// <summary>
        /// Appends GREEN or BLUE to the prefix; any other skin returns the prefix unchanged.
        /// </summary>
        private static string GetPicPrefix(string prefix, SkinType skinType)
        {
            var result = prefix;
            if (skinType == SkinType.Green)
            {
                result += GREEN;
            }
            else if (skinType == SkinType.Blue)
            {
                result += BLUE;
            }
            return result;
        }

        public static void GetCancelTextBrush(SkinType skinType, ref Brush hoverBrush, ref Brush pressedBrush)
        {
            // Transparent only gives the ref arguments a starting value; GetCancelTextColor
            // overwrites both.
            Color hoverColor = Colors.Transparent, pressedColor = Colors.Transparent;
            GetCancelTextColor(skinType, ref hoverColor, ref pressedColor);
            hoverBrush = new SolidColorBrush(hoverColor);
            pressedBrush = new SolidColorBrush(pressedColor);
        }

        public static void GetCancelTextColor(SkinType skinType, ref Color hoverColor, ref Color pressedColor)
        {
            // These are the red defaults, replaced for Green and Blue. The Green and Blue hover
            // colors equal their GetSkinColor colors, while Red's hover color 209,31,36 differs
            // from its skin color 217,50,57.
            hoverColor = Color.FromRgb(209, 31, 36);
            pressedColor = Color.FromRgb(162, 15, 19);
            if (skinType == SkinType.Green)
            {
                hoverColor = Color.FromRgb(8, 145, 143);
                pressedColor = Color.FromRgb(0, 129, 127);
            }
            else if (skinType == SkinType.Blue)
            {
                hoverColor = Color.FromRgb(63, 133, 228);
                pressedColor = Color.FromRgb(31, 117, 212);
            }
        }
    }

    /// <summary>
    /// Plain holder of a type number and two images; setting its properties raises no change
    /// notification.
    /// </summary>
    public class LabelInfo
    {
        private int _type;

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }
        private ImageSource _normalPic;

        public ImageSource NormalPic
        {
            get { return _normalPic; }
            set { _normalPic = value; }
        }
        private ImageSource _selectedPic;

        public ImageSource SelectedPic
        {
            get { return _selectedPic; }
            set { _selectedPic = value; }
        }
    }
    
    #region 通知基类

    /// <summary>
    /// 通知基类。类似于Prism中的NotificationObject。
    /// </summary>
    public class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// 构造函数。
        /// </summary>
        public NotificationObject()
        {
        }

        /// <summary>
        /// 属性值变更事件。
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 触发属性变更事件。
        /// </summary>
        /// <param name="propertyName">属性名</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // PropertyChanged is null while no handler is subscribed, so the check avoids a
            // NullReferenceException; callers pass the name of the property that just changed.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    #endregion
}
