/*
 * Loads one culture and one language resource dictionary for the process and shares them with
 * windows. The first use of the class runs the static constructor, which reads a culture name and
 * XAML path from the language config file under the start path and falls back to built-in defaults
 * if that read fails. It then sets the calling thread's culture and parses the XAML into a shared
 * ResourceDictionary. Windows merge that dictionary into their own resources, and the text and
 * font lookups read from it. SetCultureInfoConfig only rewrites the config file, so the loaded
 * dictionary stays the same for the rest of the run.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Media;

namespace WPFComponent.Common
{
    /// <summary>
    /// 多语言配置使用说明
    /// 必须使用此类的静态方法来完成多语言切换功能
    /// 1. 注册资源
    ///     使用GlobalInfo.SetCurrentLanguage方法将系统控件语言资源注册到应用程序的
    /// resources中
    /// 2. 设置语言
    ///     使用GlobalInfo.SetCultureInfoConfig方法，修改languageConfig.xml配置文件
    /// </summary>
    public static class GlobalInfo
    {
        #region 字段
            private const string DEFAULT_NAME = "zh-CN";
            /// <summary>
            /// Unlike a path read from the config file, this default is not prefixed with the start
            /// path.
            /// </summary>
            private const string DEFAULT_PATH = "Language\\StringResource.zh-CN.xaml";
            private const string CONFIG_FILE = "Language\\languageConfig.xml";
            private const string ATTRIBUTE_NAME = "name";
            private const string ATTRIBUTE_PATH = "languageFilePath";
            /// <summary>
            /// Shared dictionary built once by the static constructor. It stays null if loading
            /// fails, which is why SetCurrentLanguage and GetControlText check for null before
            /// using it.
            /// </summary>
            private static ResourceDictionary _resourceDic;
        #endregion

        #region 属性
            public static ResourceDictionary ResourceDic
            { get { return _resourceDic; } }
        #endregion

        static GlobalInfo()
        {
            _resourceDic = null;
            string cultureName = DEFAULT_NAME, xamlFilePath = DEFAULT_PATH;
            bool ret = GetCultureInfoConfig(ref cultureName, ref xamlFilePath);
            // On failure the locals may already be partly overwritten (the name can be set before
            // the path attribute throws), so the fallback passes the constants rather than the
            // locals.
            if (ret == true)
            {
                SetCurrentCulture(cultureName, xamlFilePath);
            }
            else
            {
                SetCurrentCulture(DEFAULT_NAME, DEFAULT_PATH);
            }
        }
        
        /// <summary>
        /// Sets the culture before loading the XAML, so an unknown culture name throws here, gets
        /// logged, and leaves the dictionary unloaded. Only the thread that runs this, normally the
        /// one that first touches GlobalInfo, gets the new culture.
        /// </summary>
        private static void SetCurrentCulture(string cultureName, string xamlFilePath)
        {
            if (string.IsNullOrEmpty(cultureName) || string.IsNullOrEmpty(xamlFilePath))
            {
                LogHelper.Log.Error("SetCurrentCulture Failed:argument is null or empty");
                return;
            }

            try
            {
                CultureInfo cultureInfo = new CultureInfo(cultureName, true);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
                using (XmlTextReader textReader = new XmlTextReader(xamlFilePath))
                {
                    // A XAML file that contains a DTD makes the reader throw. The catch below logs
                    // it and the dictionary stays null.
                    textReader.DtdProcessing = DtdProcessing.Prohibit;
                    // The "as" cast gives null if the file's root element is not a
                    // ResourceDictionary.
                    _resourceDic = XamlReader.Load(textReader) as ResourceDictionary;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Error("SetCurrentCulture Failed:", ex);
            }
        }

        /// <summary>
        /// Merges the shared language dictionary into a window's or control's resources. If either
        /// dictionary is null, it does nothing.
        /// </summary>
        internal static void SetCurrentLanguage(ResourceDictionary resourceDic)
        {
            try
            {
                if (resourceDic == null || _resourceDic == null)
                {
                    return;
                }

                // The Contains check keeps repeated calls on the same dictionary from inserting it
                // twice. Putting it at index 0 lets the target's own keys and any later merged
                // dictionaries override its entries.
                if (!resourceDic.MergedDictionaries.Contains(_resourceDic))
                {
                    resourceDic.MergedDictionaries.Insert(0, _resourceDic);
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Error("SetCurrentCulture Failed:", ex);
            }
        }

        /// <summary>
        /// Returns true only if the config file loads and has both attributes. A missing attribute
        /// raises a NullReferenceException, which is logged here and turned into false.
        /// </summary>
        private static bool GetCultureInfoConfig(ref string cultureName, ref string xamlFilePath)
        {
            try
            {
                string startPath = Utility.GetStartPath();
                XElement cfg = XElement.Load(startPath + CONFIG_FILE);
                cultureName = cfg.Attribute(ATTRIBUTE_NAME).Value;
                xamlFilePath = cfg.Attribute(ATTRIBUTE_PATH).Value;
                // The start path and the configured relative path are joined by plain string
                // concatenation, with no separator added.
                xamlFilePath = startPath + xamlFilePath;
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.Log.Error("GetCultureInfoConfig Failed:", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes the culture name and XAML path into the config file as given.
        /// GetCultureInfoConfig later prefixes the path with the start path, so a path relative to
        /// that start path fits. Nothing reloads the shared dictionary, so the change applies on
        /// the next start.
        /// </summary>
        public static void SetCultureInfoConfig(string cultureName, string xamlFilePath)
        {
            if (string.IsNullOrEmpty(cultureName) || string.IsNullOrEmpty(xamlFilePath))
            {
                LogHelper.Log.Error("SetCultureInfoConfig Failed:argument is null or empty");
                return;
            }

            try
            {
                string configPath = Utility.GetStartPath() + CONFIG_FILE;
                XElement cfg = XElement.Load(configPath);
                cfg.SetAttributeValue(ATTRIBUTE_NAME, cultureName);
                cfg.SetAttributeValue(ATTRIBUTE_PATH, xamlFilePath);
                cfg.Save(configPath);
            }
            catch (Exception ex)
            {
                LogHelper.Log.Error("SetCultureInfoConfig Failed:", ex);
            }
        }

        /// <summary>
        /// 获取控件文本
        /// </summary>
        /// <returns>返回null或控件文本</returns>
        public static string GetControlText(string key)
        {
            // Three outcomes: null when the key is empty or no dictionary loaded, an empty string
            // when the key is absent, and null when the stored value is not a string.
            if (string.IsNullOrEmpty(key) || _resourceDic == null)
            {
                return null;
            }

            string str = string.Empty;
            if (_resourceDic.Contains(key))
            {
                str = _resourceDic[key] as string;
            }

            return str;
        }        

        /// <summary>
        /// 设置某个控件的字体
        /// </summary>
        public static void SetGlobalFontFamily(Control control)
        {
            string fontFamily = GetGlobalFontFamily();
            // An empty or missing GlobalFontFamily entry leaves the control's font unchanged.
            if (!string.IsNullOrEmpty(fontFamily))
            {
                control.FontFamily = new FontFamily(fontFamily);
            }
        }

        public static string GetGlobalFontFamily()
        {
            return GetControlText("GlobalFontFamily");
        }

        public static string GetGlobalOrDefFontFamily()
        {
            string fontFamily = GetGlobalFontFamily();
            if (string.IsNullOrEmpty(fontFamily))
            {                
                // Fixed font family name used when the language dictionary gives none.
                fontFamily = "微软雅黑";
            }
            return fontFamily;
        }
    }
}
