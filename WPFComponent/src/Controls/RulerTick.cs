/*
 * Converts between horizontal pixel positions on a time ruler and times, with VideoTime placed at
 * CenterPoint (the midpoint of Left and Width). The caller sets Left, Width, ScaleWidth (pixels
 * per tick) and TimeScale (time per tick), then calls CalcOffsetTimeList. That method asks
 * CalcPrevNextTime for the grid ticks just before and after VideoTime and their pixel distances
 * from the centre. It then walks outward in ScaleWidth steps to fill OffsetTimeList in
 * left-to-right order. GetOffsetTime and GetTimeOffset are inverse conversions built on the same
 * centre and scale, and GetDeltaTimeSpan converts a bare width. Nothing is cached, so a changed
 * setter takes effect on the next call.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace WPFComponent.Controls
{
    /// <summary>
    /// 标尺刻度，记录时间标尺上的每个刻度的偏移量和实际时间的对应关系
    /// </summary>
    public class RulerTick
	{       
        /// <summary>
        /// 标尺总宽度
        /// </summary>
        public double Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// 标尺的刻度宽度
        /// </summary>
        public double ScaleWidth
        {
            get { return _scaleWidth; }
            set { _scaleWidth = value; }
        }

        /// <summary>
        /// 标尺最左端位置
        /// </summary>
        public double Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// 每个刻度的偏移量和时间的对应关系
        /// </summary>
        public List<OffsetTimePair> OffsetTimeList
        {
            // The getter hands out the single list instance that CalcOffsetTimeList clears and
            // refills, so a caller keeping this reference sees each recalculation.
            get { return _offsetTimeList; }
        }

        /// <summary>
        /// 获取标尺中心点位置
        /// </summary>
        public Point CenterPoint
        {
            // Width is used as the right-edge coordinate, not as a span from Left: Left 100 and
            // Width 900 give X = 500, not 550.
            get { return new Point((_width + Left) / 2, 0); }
        }

        /// <summary>
        /// 标尺工具线对应的当前时间
        /// </summary>
        public DateTime VideoTime
        {
            get { return _videoTime; }
            set { _videoTime = value; }
        }

        /// <summary>
        /// 刻度间隔对应的时间刻度
        /// </summary>
        public TimeSpan TimeScale
        {
            get { return _timeScale; }
            set { _timeScale = value; }
        }

        /// <summary>
        /// 时间刻度文字大小
        /// </summary>
        public int FontEMSize
        {
            get { return _fontEMSize; }
            set { _fontEMSize = value; }
        }

        /// <summary>
        /// 获取偏移量(相对标尺中心)
        /// </summary>
        /// <param name="offset"></param>
        /// <returns></returns>
        public DateTime GetOffsetTime(double offset)
        {
            // The offset is an absolute X coordinate measured against CenterPoint. With Left 0,
            // Width 800 (centre 400), ScaleWidth 50 and a 10-minute TimeScale, offset 500 is 100
            // px right, which is 2 ticks or 1200 s, so VideoTime + 20 minutes. With ScaleWidth
            // zero or negative, VideoTime is returned unchanged.
            DateTime time = _videoTime;
            if (_scaleWidth > 0)
            {
                double deltaOffset = offset - CenterPoint.X;
                deltaOffset /= _scaleWidth;

                double totalSeconds = deltaOffset * _timeScale.TotalSeconds;
                TimeSpan deltaTime = TimeSpan.FromSeconds(totalSeconds);
                time = time + deltaTime;
            }

            return time;
        }

        /// <summary>
        /// 获取时间点在时间标尺上的坐标位置
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public int GetTimeOffset(DateTime time)
        {
            double offset = 0;
            // This is the inverse of GetOffsetTime. With the same setup, a time 15 minutes after
            // VideoTime gives 900 / 600 = 1.5 ticks, then 1.5 × 50 = 75 px, then 400 + 75 = 475.
            TimeSpan deltaTimeSpan = time - _videoTime;

            double deltaTotalSeconds = deltaTimeSpan.TotalSeconds;
            deltaTotalSeconds /= _timeScale.TotalSeconds;

            double offsetRel = deltaTotalSeconds * _scaleWidth;
            offset = offsetRel + CenterPoint.X;

            // Midpoints round away from zero, so 474.5 becomes 475 and -2.5 becomes -3.
            return (int)Math.Round(offset, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 获取指定像素偏移量对应的时间刻度范围
        /// </summary>
        /// <param name="deltaWidth"></param>
        /// <returns></returns>
        public TimeSpan GetDeltaTimeSpan(double deltaWidth)
        {
            // Only a width is converted and no centre is involved, so the sign follows deltaWidth.
            // 25 px with ScaleWidth 50 and a 10-minute TimeScale is 0.5 × 600 s = 5 minutes.
            double totalSecond = deltaWidth / _scaleWidth * _timeScale.TotalSeconds;
            TimeSpan result = TimeSpan.FromSeconds(totalSecond);

            return result;
        }

        /// <summary>
        /// 计算偏移量/时间对    	
        /// 注：以标尺中心刻度为准向左右计算时间对
        /// </summary>
        public bool CalcOffsetTimeList()
        {
            bool result = false;
            List<OffsetTimePair> prevList = new List<OffsetTimePair>();
            List<OffsetTimePair> nextList = new List<OffsetTimePair>();

            // These start values are placeholders. CalcPrevNextTime overwrites them whenever it
            // returns true, and they are not read otherwise.
            DateTime prevTime = DateTime.Now;
            DateTime nextTime = DateTime.Now;

            double prevDistance = 0;
            double nextDistance = 0;
            // The list is cleared only when ScaleWidth is positive and a scale unit is found, so a
            // zero ScaleWidth or an unsupported TimeScale leaves the previous ticks in place and
            // returns false.
            bool calcPrevNextTimeSuccessed = _scaleWidth > 0 && CalcPrevNextTime(ref prevTime, ref nextTime, ref prevDistance, ref nextDistance);
            if (calcPrevNextTimeSuccessed)
            {
                _offsetTimeList.Clear();
                // The leftward walk starts at the nearest tick at or before VideoTime. Each step
                // moves ScaleWidth left and TimeScale earlier, and the walk keeps ticks down to
                // Left inclusive. Centre 400, prevDistance 37.5 and ScaleWidth 50 give ticks at
                // 362.5, 312.5 … 12.5, eight in all.
                double startOffset = this.CenterPoint.X - prevDistance;
                while (startOffset >= _left)
                {
                    OffsetTimePair offsetTimePair = new OffsetTimePair();
                    offsetTimePair.Offset = startOffset;
                    offsetTimePair.Time = prevTime;
                    prevList.Add(offsetTimePair);
                    startOffset -= _scaleWidth;
                    prevTime -= _timeScale;
                }

                // The rightward walk starts at the following tick and keeps ticks up to Width
                // inclusive. Centre 400 and nextDistance 12.5 give 412.5, 462.5 … 762.5.
                double startOffsetRight = this.CenterPoint.X + nextDistance;
                while (startOffsetRight <= _width)
                {
                    OffsetTimePair offsetTimePair = new OffsetTimePair();
                    offsetTimePair.Offset = startOffsetRight;
                    offsetTimePair.Time = nextTime;
                    nextList.Add(offsetTimePair);
                    startOffsetRight += _scaleWidth;
                    nextTime += _timeScale;
                }

                // prevList was filled from the centre outward, so it is copied back to front. The
                // finished list then ascends by both offset and time.
                for (int i = prevList.Count - 1; i >= 0; i--)
                {
                    _offsetTimeList.Add(prevList[i]);
                }

                for (int i = 0; i < nextList.Count; i++)
                {
                    _offsetTimeList.Add(nextList[i]);
                }


                result = true;
            }

            return result;
        }
       
        /// <summary>
        /// 计算出最近的前一个，后一个刻度点时间
        /// </summary>
        /// <param name="prevTime"></param>
        /// <param name="nextTime"></param>
        private bool CalcPrevNextTime(ref DateTime prevTime, ref DateTime nextTime, ref double prevDistance, ref double nextDistance)
        {
            // TimeSpan.Minutes, Hours and Days are components, not totals, and they are tested in
            // that order. The first non-zero one sets the grid step, and ticks fall on multiples
            // of it within the hour, day or month.
            bool result = true;
            int index = 0;

            if (_timeScale.Minutes != 0)  //分钟等价4小时，8小时，16小时
            {
                // VideoTime 10:37:30 with a 10-minute scale gives index 3, minStartTime 30 and
                // minNextTime 40. The ticks are therefore 10:30:00 and 10:40:00.
                index = _videoTime.Minute / _timeScale.Minutes;

                int minStartTime = _timeScale.Minutes * index;
                int minNextTime = minStartTime + _timeScale.Minutes;
                prevTime = new DateTime(_videoTime.Year, _videoTime.Month, _videoTime.Day, _videoTime.Hour, minStartTime, 0);
                nextTime = prevTime + new TimeSpan(0, _timeScale.Minutes, 0);

                // The seconds are added as a fraction of a minute (60f makes this a float
                // division). Continuing the example with ScaleWidth 50: prevDistance = 7.5 / 10 ×
                // 50 = 37.5 and nextDistance = 2.5 / 10 × 50 = 12.5. The two always add up to
                // ScaleWidth.
                prevDistance = ((_videoTime.Minute - minStartTime + _videoTime.Second / 60f) / _timeScale.Minutes) * _scaleWidth;
                nextDistance = ((minNextTime - _videoTime.Minute - _videoTime.Second / 60f) / _timeScale.Minutes) * _scaleWidth;

            }
            else if (_timeScale.Hours != 0)  //小时，等价24小时，48小时
            {
                // VideoTime 13:45 with a 4-hour scale gives index 3, so the ticks are 12:00 and
                // 16:00. With ScaleWidth 50, prevDistance = 1.75 / 4 × 50 = 21.875 and
                // nextDistance = 2.25 / 4 × 50 = 28.125.
                index = _videoTime.Hour / _timeScale.Hours;

                int hourStartTime = _timeScale.Hours * index;
                int hourNextTime = hourStartTime + _timeScale.Hours;
                prevTime = new DateTime(_videoTime.Year, _videoTime.Month, _videoTime.Day, hourStartTime, 0, 0);
                nextTime = prevTime + new TimeSpan(_timeScale.Hours, 0, 0);

                prevDistance = ((_videoTime.Hour - hourStartTime + _videoTime.Minute / 60f) / _timeScale.Hours) * _scaleWidth;
                nextDistance = ((hourNextTime - _videoTime.Hour - _videoTime.Minute / 60f) / _timeScale.Hours) * _scaleWidth;
            }
            else if (_timeScale.Days != 0)  //天，等价30天
            {
                // Day 17, 10:00 with a 7-day scale gives index 2 and dayStartTime 14. centerTime
                // is then three days earlier, and prevTime is midnight on the 14th. The partial
                // day counts only whole hours (Hour / 24f).
                index = _videoTime.Day / _timeScale.Days;

                int dayStartTime = _timeScale.Days * index;
                int dayNextTime = dayStartTime + _timeScale.Days;

                // The previous tick is on the grid day. Day numbers start at 1, so a zero start
                // means the day is below one scale step, and the grid day is the day before the 1st.
                DateTime centerTime = _videoTime - new TimeSpan(_videoTime.Day - dayStartTime, 0, 0, 0);

                prevTime = new DateTime(centerTime.Year, centerTime.Month, centerTime.Day, 0, 0, 0);
                nextTime = prevTime + new TimeSpan(_timeScale.Days, 0, 0, 0);

                prevDistance = ((_videoTime.Day - dayStartTime + _videoTime.Hour / 24f) / _timeScale.Days) * _scaleWidth;
                nextDistance =  ((dayNextTime - _videoTime.Day - _videoTime.Hour / 24f) / _timeScale.Days) * _scaleWidth;
            }
            else
            {
                // A TimeScale with no minute, hour or day component, such as seconds only or zero,
                // gives no grid step.
                result = false;
            }

            return result;
        }

        private TimeSpan _timeScale;                   //刻度间隔对应的时间
        private double _width = 0;                     //标尺总宽度
        private double _scaleWidth = 0;                //标尺的刻度宽度
        private double _left = 0;                      //标尺最左端位置      
        private List<OffsetTimePair> _offsetTimeList = new List<OffsetTimePair>();
        /// <summary>
        /// The default is the moment the object is constructed, so the ruler centres on that time
        /// until VideoTime is set.
        /// </summary>
        private DateTime _videoTime = DateTime.Now;
        private int _fontEMSize = 10;
    }
}
