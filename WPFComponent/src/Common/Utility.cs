/*
 * Static helpers used by the WPF controls: Win32 imports for window rectangles, screen metrics,
 * enabling, messaging and parents; registration of dependency properties whose defaults are
 * brushes or images loaded from the WPFComponent assembly's Resources folder; searches up and down
 * the visual and logical trees; window placement and ownership; and saturating colour arithmetic.
 * The property helpers funnel into one path: InitImageBrushProperty and InitColorBrushProperty
 * build a default brush, with CreateBitmapImage loading the image, and hand it to the private
 * InitBrushProperty, which calls DependencyProperty.Register and writes the result back through
 * ref. The class holds no mutable state of its own. A registered property lives in the caller's
 * field, and the caller's accessors must use that same field.
 */
using System;
using System.Diagnostics;
using System.Management;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFComponent.Common
{
    public class Utility
    {
        #region Win32 APIs

        #region use win32 API GetWindowRect 
        /// <summary>
        /// user32.dll, getwindowrect
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        public static extern int GetWindowRect(IntPtr hwnd, out Win32Rect lpRect);
        /// <summary>
        /// An overload that differs only in the out parameter's type, so the compiler picks it only
        /// for a caller passing a WPF Rect; CenterWindow passes a Win32Rect and so uses the public
        /// declaration.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowRect")]
        private static extern int GetWindowRect(IntPtr hwnd, out Rect lpRect);
        #endregion
        #region user32.dll, GetSystemMetrics
        /// <summary>
        /// Index values for GetSystemMetrics that return the primary screen's width and height in
        /// physical pixels, not device-independent units.
        /// </summary>
        private const int SM_CXSCREEN = 0;
        private const int SM_CYSCREEN = 1;
        [DllImport("user32.dll", EntryPoint = "GetSystemMetrics")]
        private static extern int GetSystemMetrics(int nIndex);
        #endregion
        #region user32.dll, EnableWindow
        public const int ENABLE = 1;
        public const int DISABLE = 0;
        /// <summary>
        /// The enum values are the integers EnableWindow takes as bEnable, so a member must be cast
        /// to int before it is passed.
        /// </summary>
        public enum WinEnableMode
        {
            Disable = DISABLE,
            Enable = ENABLE
        }
        /// <summary>
        /// user32.dll, EnableWindow 
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "EnableWindow")]
        public static extern uint EnableWindow(IntPtr hwnd, int bEnable);
        /// <summary>
        /// user32.dll, SendMessage
        /// </summary>
        public const int WM_USER = 0x400;
        /// <summary>
        /// Base for application-private message ids, kept apart from the WM_USER range that window
        /// classes may use for their own messages.
        /// </summary>
        public const int WM_APP = 0x8000;
        /// <summary>
        /// SendMessage blocks until the target window's procedure has handled the message and
        /// returns its result; PostMessage below only queues the message and returns at once.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern IntPtr Win32_SendMessage(IntPtr hwnd, IntPtr wMsg, IntPtr wParam, IntPtr lParam);
        [DllImport("user32.dll", EntryPoint = "PostMessage")]
        public static extern IntPtr Win32_PostMessage(IntPtr hwnd, IntPtr wMsg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// user32.dll, MessageBox
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "MessageBox")]
        public static extern IntPtr Win32_MessageBox(IntPtr hwnd, string text, string caption, IntPtr style);
        /// <summary>
        /// user32.dll, GetParent
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetParent")]
        public static extern IntPtr Win32_GetParent(IntPtr hWnd);
        #endregion
        #endregion
        #region Create dependency property
        /// <summary>
        /// Create ImageBrush dependency property.
        /// </summary>
        public static void InitImageBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    string picName,
                                                    PropertyChangedCallback callBack
                                                )
        {
            // The empty brush is the default when picName is blank or whitespace; picName itself
            // must not be null, or Trim throws before anything is registered.
            ImageBrush imageBrush = new ImageBrush();
            if (!String.IsNullOrEmpty(picName.Trim()))
            {
                BitmapImage bitmapImage = CreateBitmapImage(picName);
                imageBrush = new ImageBrush(bitmapImage);
            }
            // Passing true makes the property's declared type ImageBrush, not Brush, so any value
            // later assigned to it must be an ImageBrush.
            Utility.InitBrushProperty(ref dependencyProperty, propertyName, controlType, true, imageBrush, callBack);
        }
        public static void InitImageBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    string picName)
        {
            // A null callback makes InitBrushProperty register metadata that carries only the
            // default value.
            InitImageBrushProperty(ref dependencyProperty, propertyName, controlType, picName, null);
        }
        /// <summary>
        /// init color dependency property
        /// </summary>
        public static void InitColorBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    Color color,
                                                    PropertyChangedCallback callBack)
        {
            SolidColorBrush solidColorBrush = new SolidColorBrush(color);
            // The property's type becomes SolidColorBrush, so assigning a gradient or image brush
            // to it later is rejected.
            Utility.InitBrushProperty(ref dependencyProperty, propertyName, controlType, true, (Brush)solidColorBrush, callBack);
        }
        public static void InitColorBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    Color color)
        {
            InitColorBrushProperty(ref dependencyProperty, propertyName, controlType, color, null);
        }
        public static void InitImageSourceProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    string picName,
                                                    Type controlType,
                                                    PropertyChangedCallback callBack)
        {
            // Null remains the default when picName is blank or the image fails to load.
            ImageSource imageSource = null;
            if (!String.IsNullOrEmpty(picName.Trim()))
            {
                imageSource = CreateBitmapImage(picName);
            }

            // Registering the same property name twice for the same owner type throws, so each of
            // these helpers must run once per property.
            dependencyProperty = DependencyProperty.Register(propertyName, typeof(ImageSource), controlType, new PropertyMetadata(imageSource, callBack));
        }
        public static void InitImageSourceProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    string picName,
                                                    Type controlType)
        {
            InitImageSourceProperty(ref dependencyProperty, propertyName, picName, controlType, null);
        }
        public static void InitImageSourceProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType)
        {
            // An empty picName makes the property's default value null.
            InitImageSourceProperty(ref dependencyProperty, propertyName, "", controlType, null);
        }
        #endregion
        #region find ancestor in wpf logical tree, and return as T
        /// <summary>
        /// find ancestor from sender element by searching the visual tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sender">the component which need to be searched.</param>
        /// <returns>return a ancestor nearest to this sender component</returns>
        public static T FindAncestor<T>(object sender) where T : class
        {
            return FindAncestor<T>(sender, true);
        }
        /// <summary>
        /// Walks up VisualTreeHelper parents and returns the first element that is a T or derives
        /// from it; with includeSelf the sender itself can match. If sender is not a
        /// DependencyObject, the loop never runs and null is returned.
        /// </summary>
        public static T FindAncestor<T>(object sender, bool includeSelf) where T : class
        {

            DependencyObject parent = sender as DependencyObject;
            if (!includeSelf)
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            while (parent != null)
            {
                if (!(parent is T))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                    continue;
                }
                return parent as T;
            }

            // Because T is constrained to a class, default(T) is null.
            return default(T);
        }
        /// <summary>
        /// find ancestor from sender element by searching the logical tree.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sender">the component which need to be searched.</param>
        /// <returns>return the nearest ancestor whose base class is T</returns>
        public static T FindBaseLogicalAncestor<T>(object sender, bool includeSelf) where T : class
        {

            // The same walk as FindAncestor over the logical tree, which follows element nesting
            // and skips parts generated by templates; SetWPFOwnerWindow uses it to reach the
            // hosting Window.
            DependencyObject parent = sender as DependencyObject;
            if (!includeSelf)
            {
                parent = LogicalTreeHelper.GetParent(parent);
            }
            while (parent != null)
            {
                // T itself and any type deriving from it, directly or not, match.
                if (!(parent is T))
                {
                    parent = System.Windows.LogicalTreeHelper.GetParent(parent);
                    continue;
                }
                return parent as T;
            }

            return default(T);
        }

        /// <summary>
        /// find ancestor from sender element by searching the visual tree.
        /// IMPORTANT:the return object only can be used in object context,DONT try to convert it to T,though this method has
        /// contains a variable of T type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sender">the component which need to be searched.</param>
        /// <returns>return a ancestor nearest to this sender component</returns>
        public static Object FindAncestorAsObject<T>(object sender) where T : class        //type of T reference type
        {
            // Always starts at the sender itself and follows visual parents, returning the match
            // typed as object.
            DependencyObject parent = sender as DependencyObject;
            while (parent != null)
            {
                if (!(parent is T))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                    continue;
                }
                return parent;
            }
            return null;
        }
        /// <summary>
        /// find two ancestor at same time
        /// </summary>
        public static bool FindTwoAncestor<T1, T2>(object sender, ref T1 parent, ref T2 child) where T1 : class where T2 : class
        {
            // Two steps: find the nearest T2 at or above sender, then the nearest T1 at or above
            // that T2. Both searches include their starting element, so if the T2 found is also a
            // T1, parent and child refer to the same object.
            bool bRtn = false;

            // child is overwritten even when the call returns false, while parent keeps its
            // incoming value if no T2 is found.
            child = Utility.FindAncestor<T2>(sender);
            if (child != null)
            {
                parent = Utility.FindAncestor<T1>(child);
                if (parent != null)
                {
                    bRtn = true;
                }
            }

            return bRtn;

        }
        #endregion
        #region wrap image to imagebrush
        public static BitmapImage CreateBitmapImage(string picName)
        {
            BitmapImage image = null;
            // The pack URI points at a resource compiled into the WPFComponent assembly, so
            // picName is a path relative to its Resources folder and may include subfolders.
            string uriString = "pack://application:,,,/WPFComponent;Component/Resources/" + picName;
            try
            {
                Uri uri = new Uri(uriString);
                image = new BitmapImage(uri);
            }
            catch (Exception e)
            {
                // A failure here is logged and null is returned, so callers such as
                // CreateFillImageBrush must check for null.
                LogHelper.Log.Error("CreateBitmapImage Failed:", e);
            }
            return image;
        }
        /// <summary>
        /// Returns null when the image cannot be created; otherwise the brush stretches the image
        /// to fill the painted area without keeping its aspect ratio.
        /// </summary>
        public static ImageBrush CreateFillImageBrush(string picName)
        {
            ImageBrush imageBrush = null;
            BitmapImage image = CreateBitmapImage(picName);
            if (image != null)
            {
                imageBrush = new ImageBrush(image);
                if (imageBrush != null)
                {
                    imageBrush.Stretch = Stretch.Fill;
                }
            }
            return imageBrush;
        }
        /// <summary>
        /// These public overloads pass false, so the property is declared as Brush and accepts any
        /// brush type, with the given brush only as its default.
        /// </summary>
        public static void InitBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    Brush brush,
                                                    PropertyChangedCallback callBack)
        {
            InitBrushProperty(ref dependencyProperty, propertyName, controlType, false, brush, callBack);
        }
        public static void InitBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    Brush brush)
        {
            InitBrushProperty(ref dependencyProperty, propertyName, controlType, brush, null);
        }
        private static void InitBrushProperty(ref DependencyProperty dependencyProperty,
                                                    string propertyName,
                                                    Type controlType,
                                                    bool isConcretedType,   //if brush is a imagebrush or solidcolorbrush
                                                    Brush brush,
                                                    PropertyChangedCallback callBack)
        {
            // With isConcretedType the declared type comes from the brush's runtime type, so brush
            // must be non-null. For example, a SolidColorBrush default registers a
            // SolidColorBrush-typed property.
            Type brushType = typeof(Brush);
            if (isConcretedType)
            {
                brushType = brush.GetType();
            }
            // The one brush object in the metadata is the default value for every instance of
            // controlType that has not set the property.
            if (callBack != null)
            {
                dependencyProperty = DependencyProperty.Register(propertyName, brushType, controlType, new PropertyMetadata(brush, callBack));
            }
            else
            {
                dependencyProperty = DependencyProperty.Register(propertyName, brushType, controlType, new PropertyMetadata(brush));
            }
        }
        #endregion
        #region create WPFOwnerWindow
        /// <summary>
        /// The owner is the nearest Window in the logical tree strictly above control; if none is
        /// found, window.Owner is left as it was.
        /// </summary>
        public static void SetWPFOwnerWindow(Control control, Window window)
        {
            Window ownerWindow = FindBaseLogicalAncestor<Window>(control, false);
            if (ownerWindow != null)
            {
                window.Owner = ownerWindow;
            }
        }
        #endregion
        #region Search for an element of a certain type in the visual tree.

        /// <summary>
        /// Finds a specific type of object visually nested in another object
        /// </summary>
        /// <typeparam name="T">Type of object to look for</typeparam>
        /// <param name="obj">Object nesting the type to look for</param>
        /// <returns>Nested object or null if none found</returns>
        public static T FindFirstVisualChild<T>(DependencyObject obj)
      where T : DependencyObject
        {

            // Depth-first search in child order: each child is tested before its subtree, and a
            // subtree is finished before the next sibling. For children A and B, where B is a T
            // and A has a T grandchild, A's grandchild is returned.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child is T)
                    return child as T;

                T childOfChild = FindFirstVisualChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }
        #endregion
        #region Center window to parent
        public static void CenterWindow(Window wnd, IntPtr parent)
        {
            Win32Rect parentRect = new Win32Rect();
            GetWindowRect(parent, out parentRect);
            // The parent centre is in screen pixels, and Left and Top are in device-independent
            // units, so the centre is divided by the screen's pixels per unit. For example, at 96
            // DPI with a parent rect of 100..900 by 50..650, the centre is (500, 350), and a
            // 400x300 window is placed at (300, 200).
            double scale = GetSystemMetrics(SM_CXSCREEN) / SystemParameters.PrimaryScreenWidth;
            double parentCenterX = (parentRect.Left + parentRect.Right) / 2 / scale;
            double parentCenterY = (parentRect.Top + parentRect.Bottom) / 2 / scale;
            // Manual placement makes WPF use the Left and Top set below instead of its own startup
            // position.
            wnd.WindowStartupLocation = WindowStartupLocation.Manual;
            // Width and Height are truncated to integers before halving with integer division, so
            // a window 401 units wide is offset by 200 from the centre.
            wnd.Left = parentCenterX - (int)wnd.Width / 2;
            wnd.Top = parentCenterY - (int)wnd.Height / 2;
        }
        #endregion
        public static WriteableBitmap CreateFullScreenBitmap()
        {
            // These values are used whenever the queries below fail: a 1920 by 1080 bitmap at 96
            // DPI.
            int displayWidth = 1920;
            int displayHeight = 1080;
            int displayDPIX = 96;
            int displayDPIY = 96;
            try
            {
                // These are raw pixels, so on scaled displays the bitmap covers the physical screen.
                displayWidth = GetSystemMetrics(SM_CXSCREEN);
                displayHeight = GetSystemMetrics(SM_CYSCREEN);
            }
            catch (Exception e)
            {
                LogHelper.Log.Error("CreateFullScreenBitmap get resolution exception:" + e.ToString());
            }
            try
            {
                // Queries WMI for desktop monitors; each instance overwrites the DPI values, so
                // the last one enumerated wins.
                using (ManagementClass mc = new ManagementClass("Win32_DesktopMonitor"))
                {
                    using (ManagementObjectCollection instances = mc.GetInstances())
                    {
                        foreach (ManagementObject o in instances)
                        {
                            // If a monitor reports no value, the cast throws, the exception is
                            // logged, and the DPI stays at whatever was assigned before.
                            displayDPIX = (int)(UInt32)o.Properties["PixelsPerXLogicalInch"].Value;
                            displayDPIY = (int)(UInt32)o.Properties["PixelsPerYLogicalInch"].Value;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                LogHelper.Log.Error("CreateFullScreenBitmap get dpi exception:" + e.ToString());
            }

            // Bgra32 uses four bytes per pixel, so 1920 by 1080 needs 8,294,400 bytes of back
            // buffer. The palette is null because that format has none. The method only allocates
            // the bitmap and does not fill it.
            WriteableBitmap captureScreenBitmap = new WriteableBitmap(
                displayWidth,
                displayHeight,
                displayDPIX,
                displayDPIY,
                System.Windows.Media.PixelFormats.Bgra32,
                null);

            return captureScreenBitmap;
        }
        /// <summary>
        /// Set WPF window's parent to unmanaged wnd
        /// </summary>
        public static void SetParentWnd(Window window, IntPtr parentWnd)
        {
            // Owner here is a native window handle, which lets a WPF window be owned by a non-WPF
            // window where Window.Owner cannot be used.
            WindowInteropHelper windowInteropHelper = new WindowInteropHelper(window);
            windowInteropHelper.Owner = parentWnd;
        }
        #region Color
        /// <summary>
        /// Adds deltaColor to each of R, G and B, capping at 255, and leaves alpha unchanged. For
        /// example, (250, 100, 0) with delta 10 gives (255, 110, 10).
        /// </summary>
        public static Color BrightColor(Color color, byte deltaColor)
        {
            Color result = color;
            result.R = AddDelta(result.R, deltaColor);
            result.G = AddDelta(result.G, deltaColor);
            result.B = AddDelta(result.B, deltaColor);

            return result;
        }
        /// <summary>
        /// Subtracts deltaColor from each of R, G and B, stopping at 0, and leaves alpha unchanged.
        /// For example, (5, 100, 255) with delta 10 gives (0, 90, 245).
        /// </summary>
        public static Color DarkColor(Color color, byte deltaColor)
        {
            Color result = color;
            result.R = MinusDelta(result.R, deltaColor);
            result.G = MinusDelta(result.G, deltaColor);
            result.B = MinusDelta(result.B, deltaColor);

            return result;
        }
        public static byte AddDelta(byte colorValue, byte deltaColor)
        {
            // Comparing against 255 minus delta avoids byte overflow. With delta 10, max is 245:
            // 245 becomes 255 by adding, and 246 is set to 255 directly.
            byte max = (byte)(255 - deltaColor);
            if (colorValue <= max)
            {
                colorValue += deltaColor;

            }
            else
            {
                colorValue = 255;
            }

            return colorValue;
        }

        public static byte MinusDelta(byte colorValue, byte deltaColor)
        {
            // Testing before subtracting avoids byte underflow: 5 minus 10 gives 0 instead of
            // wrapping around.
            if (colorValue >= deltaColor)
            {
                colorValue -= deltaColor;
            }
            else
            {
                colorValue = 0;
            }

            return colorValue;

        }
        #endregion
        #region Image
        /// <summary>
        /// 根据图片名称创建ImageSource，同时解决了Path相对路径在WFAppHost下不能用的问题
        /// </summary>
        public static ImageSource CreateImageSource(string picName)
        {
            ImageSource img = null;
            // Unlike CreateBitmapImage, the name is not trimmed, so a whitespace-only name still
            // goes on to a load attempt.
            if (picName != String.Empty)
            {
                string dirPath = "pack://Application:,,,/WPFComponent;Component/Resources/";
                string uriString = dirPath + picName;

                // The Uri is built outside the try, so only BitmapImage failures are logged and
                // turned into a null result; an exception from the Uri constructor reaches the
                // caller.
                Uri uri = new Uri(uriString, UriKind.Absolute);


                try
                {

                    img = new BitmapImage(uri);
                }
                catch (Exception e)
                {
                    LogHelper.Log.Error("CreateImageSource Failed:", e);
                }
            }
            return img;
        }
        /// <summary>
        /// Returns null when the image source cannot be created; otherwise the ImageBrush is left
        /// with its default settings.
        /// </summary>
        public static Brush CreateImageBrush(string picName)
        {
            Brush brush = null;
            ImageSource imsrc = Utility.CreateImageSource(picName);
            if (imsrc != null)
            {
                brush = new ImageBrush(imsrc);
            }

            return brush;
        }
        #endregion
        public static string GetStartPath()
        {
            // Uses the main module of the running process, so the result is the executable's
            // folder, not the current working directory.
            string exePath = Process.GetCurrentProcess().MainModule.FileName;

            // Keeps everything up to and including the last backslash: C:\App\run.exe becomes
            // C:\App\. A path with no backslash is returned unchanged.
            int pos = exePath.LastIndexOf('\\');
            if (pos >= 0)
            {
                exePath = exePath.Substring(0, pos + 1);
            }

            return exePath;
        }
        /// <summary>
        /// Skips the call for a zero handle and returns zero, so a zero result can mean either no
        /// window or a handler that returned zero.
        /// </summary>
        public static IntPtr Win32_SendMessageExcept0(IntPtr hwnd, IntPtr wMsg, IntPtr wParam, IntPtr lParam)
        {
            if (hwnd != IntPtr.Zero)
            {

                return Utility.Win32_SendMessage(hwnd, wMsg, wParam, lParam);
            }
            else
                return IntPtr.Zero;
        }
        /// <summary>
        /// Climbs GetParent until it returns zero and returns the last non-zero handle. GetParent
        /// also returns the owner of an owned top-level window, so owner chains are followed too. A
        /// zero input returns zero.
        /// </summary>
        public static IntPtr GetTopWindow(IntPtr hwnd)
        {
            IntPtr prevHwnd = hwnd;
            while (hwnd != IntPtr.Zero)
            {
                prevHwnd = hwnd;
                hwnd = Utility.Win32_GetParent(hwnd);
            }

            return prevHwnd;
        }
    }
}
