/*
 * Holds the geometry of the time slider that sits on a ruler tick: a vertical line, a rounded box
 * (PanRect) with an icon and a time area inside it, and the centres of its rounded ends.
 * CalcDimension lays everything out from a centre X and a tick bottom Y. IsInTimePan hit-tests a
 * mouse point against the box widened by the corner radius.
 */
using System.Windows;

namespace WPFComponent.Controls
{
    /// <summary>
    ///一个时间滑块的属性集合  包括 滑块矩形，时间框矩形，图标矩形，滑块中心线
    /// </summary>
    public class TickPoint
    {
        /// <summary>
        /// 垂直线起点
        /// </summary>
        public Point StartPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }
        /// <summary>
        /// 垂直线终点，刻度线底部位置
        /// </summary>
        public Point EndPoint
        {
            get { return _endPoint; }
            set { _endPoint = value; }
        }
        /// <summary>
        /// 滑块矩形框
        /// </summary>
        public Rect PanRect
        {
            get { return _panRect; }
            set { _panRect = value; }
        }
        /// <summary>
        /// 滑块图标矩形框
        /// </summary>
        public Rect IconRect
        {
            get { return _iconRect; }
            set { _iconRect = value; }
        }
        /// <summary>
        /// 滑块时间矩形
        /// </summary>
        public Rect TimeRect
        {
            get { return _timeRect; }
            set { _timeRect = value; }
        }
        public Point LeftCenter
        {
            get { return _leftCenter; }
            set { _leftCenter = value; }
        }
        public Point RightCenter
        {
            get { return _rightCenter; }
            set { _rightCenter = value; }
        }
        public double Radius
        {
            get { return _radius; }
            set { _radius = value; }
        }
        private Point _startPoint = new Point(0, 0);
        private Point _endPoint = new Point(0, 0);
        /// <summary>
        /// Only the 170 × 20 size matters here, because CalcDimension overwrites X and Y and keeps
        /// the size.
        /// </summary>
        private Rect _panRect = new Rect(0, 0, 170, 20);
        private Rect _iconRect = new Rect(0, 0, 0, 0);
        private Rect _timeRect = new Rect(0, 0, 0, 0);
        private Point _leftCenter = new Point(0, 0);
        private Point _rightCenter = new Point(0, 0);
        private double _radius = 10;                   //圆角矩形的圆角半径

        /// <summary>
        /// 根据中心线位置重新调整滑块大小及其中心线坐标位置
        /// </summary>
        /// <param name="centerX">滑块中心线的X坐标</param>
        /// <param name="tickEndY">刻度线底部的Y坐标</param>
        public void CalcDimension(double centerX, double tickEndY)
        {           
            // Only X coordinates and the end Y are set here. StartPoint keeps whatever Y it
            // already has, which is 0 by default.
            _startPoint.X = centerX;
            _endPoint.X = _startPoint.X;
            _endPoint.Y = tickEndY;

            // The box is centred on the line and pinned 2 px from the top. With centerX 300 and
            // the default width 170, X = 215.
            _panRect.X = centerX - _panRect.Width / 2;
            _panRect.Y = 2;

            // The icon is a 24 × 24 square at 1 px inside the left edge, starting 2 px above the
            // box top: (216, 0) in the example.
            _iconRect.X = _panRect.X + 1;
            _iconRect.Y = _panRect.Y - 2;
            _iconRect.Width = 24;
            _iconRect.Height = _iconRect.Width;

            // The time area begins 4 px after the icon. In the example that is X = 244, Y = 3,
            // width 162, and height 14 (70% of 20).
            _timeRect.X = _iconRect.X + _iconRect.Width + 4;
            _timeRect.Y = _panRect.Y + 1;
            _timeRect.Width = _panRect.Width - 8;
            _timeRect.Height = _panRect.Height * 0.7;

            // The arc centres lie on the box's left and right edges, Radius below its top: (215,
            // 12) and (385, 12) in the example.
            double arcY = _panRect.Y + _radius;
            _leftCenter = new Point(centerX - _panRect.Width / 2, arcY);
            _rightCenter = new Point(centerX + _panRect.Width / 2, arcY);
        }
      
        /// <summary>
        /// 判断鼠标是否直接在时间滑块矩形范围内
        /// </summary>
        /// <param name="point">鼠标坐标</param>
        /// <returns>TRUE 鼠标直接在时间滑块范围内:FALSE  不在时间滑块范围内</returns>
        public bool IsInTimePan(Point point)
        {
            bool result = false;

            // Horizontally the hit area reaches Radius beyond each edge to cover the rounded ends,
            // so 205 to 395 in the example. Vertically only the box's own top and bottom count.
            if ((point.X >= (_panRect.X - _radius)) && (point.X <= (_panRect.X + _panRect.Width + _radius)))
            {
                if ((point.Y >= _panRect.Top) && (point.Y <= _panRect.Bottom))
                {
                    result = true;
                }
            }

            return result;
        }
    }
}
