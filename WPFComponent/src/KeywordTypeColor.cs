using System;
using System.Windows.Media;
using System.Windows;

namespace WPFComponent
{
    /// <summary>
    /// This pairs a search keyword type with the colour used to highlight it.
    /// </summary>
    public class KeywordTypeColor
    {
        /// <summary>
        /// 智能搜索关键词类型 -- 设备名称、设备型号、设备序列号、操作员相关、IPv4相关、
        /// IPv6相关、查询条件相关
        /// </summary>
        private int _type = -1;
        /// <summary>
        /// 相应的颜色
        /// </summary>
        private Color _color = Colors.Red;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="type">关键词类型</param>
        public KeywordTypeColor(int type)
        {
            // With only a type given, the colour stays Red.
            _type = type;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="type">关键词类型</param>
        /// <param name="color">相应的颜色</param>
        public KeywordTypeColor(int type, Color color)
        {
            _type = type;
            _color = color;
        }
        /// <summary>
        /// 属性 关键词类型
        /// </summary>
        public int Type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        /// <summary>
        /// 属性 相应的颜色
        /// </summary>
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }
    }
}
