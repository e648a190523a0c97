using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using WPFComponent.Common;
using LogHelper = WPFComponent.Common.LogHelper;

namespace WPFComponent.Extension
{
    public static class VisualTreeEx
    {
        /// <summary>
        /// 用于从源向上查找符合指定类型的元素，如果从源开始向上查找不到符合的类型，则最后会返回 NULL
        /// </summary>
        public static T GetAncestor<T>(this DependencyObject source) where T : DependencyObject
        {
            // The walk starts at the parent, so the source itself is never returned, even if it is
            // of type T.
            do { source = VisualTreeHelper.GetParent(source); }
            while (source != null && !(source is T));
            return source as T;
        }
        
        /// <summary>
        /// 用于从源向上查找符合指定类型的元素，如果从源开始向上查找不到符合的类型，则最后会返回 NULL
        /// </summary>
        /// <typeparam name="T">指定类型</typeparam>
        /// <param name="source">从当前控件向上查找</param>
        /// <returns></returns>
        public static DependencyObject VisualUpwardSearch<T>(this DependencyObject source)
        {
            try
            {
                // An exact type match is required, so subclasses of T are passed over and the walk
                // continues.
                while ((source != null) && (source.GetType() != typeof(T)))
                {
                    // A Run is not a Visual, so GetParent would throw. Its logical parent is taken
                    // first, one enclosing Span is skipped, and the result is type-checked.
                    if (source is Run)
                    {
                        source = ((Run)source).Parent;
                        if (source is Span)
                        {
                            source = ((Span)source).Parent;
                        }
                        continue;
                    }

                    source = VisualTreeHelper.GetParent(source);
                }
            }
            catch (Exception e)
            {
                // A failure is logged and null is returned, so callers see the same result as "not
                // found".
                LogHelper.Log.Error(e);
                source = null;
            }

            return source;
        }

    }
}
