/*
 * Keeps the per-camera recording period lists and derives SumRecord, one sorted list of
 * non-overlapping periods covering every camera. It also exposes the brushes and the dashed pen
 * used to draw them. CalcSumRecord first merges each camera's own list among periods of the same
 * record type. It then adds every period to the sum list, re-sorting and merging after each
 * addition with type ignored. Both steps go through SortMergeSelf, which merges adjacent pairs via
 * GetMergePeriod until none overlap. The camera lists are rewritten in place, and the sum list can
 * hold the same TimePeriod objects as the camera lists. ResetRedrawStatus resets every period in
 * all three lists.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using WPFComponent.VideoTimeBarData;

namespace WPFComponent.Controls
{
    /// <summary>
    /// 时间工具线，管理摄像头录像记录列表、合并记录及其渲染画刷
    /// </summary>
    public class TimeToolLine
    {
        private List<CameraRecord> _recList = new List<CameraRecord>(); //保存有时间录像记录的摄像头信息列表，控件外部通过类的属性设置该变量值

        private ImageBrush _toolLineBrush = Common.Utility.CreateFillImageBrush("VideoTimeBar/ToolLineBg.png"); //只读属性 该时间轴的移动滑块的渲染图像
        private ImageBrush _timeLineBrush = Common.Utility.CreateFillImageBrush("VideoTimeBar/TimeLineBg.png"); //只读属性 录像标记渲染图像
        private ImageBrush _selectedTimeLineBrush = Common.Utility.CreateFillImageBrush("VideoTimeBar/SelectedTimeLineBg.png"); //只读属性 录像选中状态渲染图像
        private ImageBrush _hoverZoomBrush = Common.Utility.CreateFillImageBrush("VideoTimeBar/LaterQueryHover.png"); //只读属性 录像放大镜扫过渲染图像
        private ImageBrush _selectedZoomBrush = Common.Utility.CreateFillImageBrush("VideoTimeBar/LaterQuerySel.png"); //只读属性 被选中的录像放大镜按钮渲染图像
        
        /// <summary>
        /// The alpha of 63 out of 255 makes overlap marks translucent, so whatever is drawn beneath
        /// them stays visible.
        /// </summary>
        private SolidColorBrush _repeatRecordBrush = new SolidColorBrush(Color.FromArgb(63, 255, 0, 255));//只读属性 重合录像标记渲染画刷
        private Pen _selectionRectPen = null;//选择区域的黑色虚线边框画笔
        
        private CameraRecord _sumRecord = new CameraRecord(); //所有摄像头录像时间段合并后的记录

        private List<TimePeriod> _repeatPeriodList = new List<TimePeriod>(); //确定处于录像重合状态时间段列表
              
        public List<CameraRecord> CamRecordList
        {
            get { return _recList; }
            set { _recList = value; }
        }
               
        public ImageBrush ToolLineBrush
        {
            get { return _toolLineBrush; }
        }
      
        public ImageBrush TimeLineBrush
        {
            get { return _timeLineBrush; }
        }

        public ImageBrush SelectedTimeLineBrush
        {
            get { return _selectedTimeLineBrush; }
        }

        public ImageBrush HoverZoomBrush
        {
            get { return _hoverZoomBrush; }
        }

        public ImageBrush SelectedZoomBrush
        {
            get { return _selectedZoomBrush; }
        }

        public SolidColorBrush RepeatRecordBrush
        {
            get { return _repeatRecordBrush; }
        }

        public Pen SelectionRectPen
        {
            get { return _selectionRectPen; }
        }
              
        /// <summary>
        /// 计算合并列表
        /// </summary>
        public void CalcSumRecord()
        {
            // Clearing first means repeated calls rebuild the sum from scratch rather than adding
            // to the old result.
            _sumRecord.PeriodList.Clear();
            
            // Each camera's PeriodList is sorted and merged in place, and only periods of equal
            // RecordType are joined.
            foreach (CameraRecord record in _recList)
            {
                SortMergeSelf(record.PeriodList, false);
            }
            
            // Merging after every single addition keeps the sum list sorted and free of overlaps
            // at each step. Periods from different cameras or types are joined into one.
            foreach (CameraRecord record in _recList)
            {
                foreach (TimePeriod period in record.PeriodList)
                {
                    _sumRecord.PeriodList.Add(period);
                    SortMergeSelf(_sumRecord.PeriodList, true);
                }
            }
        }
     
        /// <summary>
        /// 清空合并列表
        /// </summary>
        public void ClearSumRecord()
        {
            _sumRecord.PeriodList.Clear();
        }

        /// <summary>
        /// 新增合并列表的内容
        /// </summary>
        /// <param name="period"></param>
        public void AddSumRecordPeriod(TimePeriod period)
        {
            _sumRecord.PeriodList.Add(period);
        }
       
        //对视频录像时间段列表，逐个检查两两前后录像时间段是否有重合部分，有则合并成一个新的。
        private bool SortMergeSelf(List<TimePeriod> periodList, bool ignoreRecordType)
        {
            bool result = false;

            if (periodList.Count > 1)
            {
                // Sorting by start time lets the scan below compare only neighbours.
                periodList.Sort((u, v) => u.StartTime.CompareTo(v.StartTime));  //按开始时间排序

                // After each merge the scan restarts from index 0, and the loop ends after a full
                // pass that merges nothing. For example, 9:00–10:00, 9:30–11:00 and 12:00–13:00
                // become 9:00–11:00 after the first pass, and the next pass finds no overlap.
                do
                {
                    for (int i = 0; i < periodList.Count; i++)
                    {
                        TimePeriod u = periodList[i];
                        if (i < periodList.Count - 1)
                        {
                            TimePeriod v = periodList[i + 1];
                            List<TimePeriod> mergeList = GetMergePeriod(u, v, ignoreRecordType);
                            // An empty result (the record types differ) and a two-item result (the
                            // periods are disjoint) both leave the pair as it is.
                            if (mergeList.Count == 1)
                            {
                                periodList.Remove(u);
                                periodList.Remove(v);
                                // The merged period takes the pair's place, so the list stays
                                // sorted by start time after a merge.
                                periodList.Insert(i, mergeList[0]);
                                result = true;
                                break;
                            }
                            else
                            {
                                result = false;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                    }
                } while (result);
            }

            return result;
        }


        /// <summary>
        /// 获取合并列表
        /// </summary>
        public CameraRecord SumRecord
        {
            get { return _sumRecord; }
            set { _sumRecord = value; }
        }
       
        /// <summary>
        /// 获取视频录像重合时间段列表
        /// </summary>
        public List<TimePeriod> RepeatPeriodList
        {
            get { return _repeatPeriodList; }
            set { _repeatPeriodList = value; }
        }

        /// <summary>
        /// 如果两个时间段有重合，则返回合并后的时间段；否则，返回两个本身
        /// </summary>
        /// <param name="period1"></param>
        /// <param name="period2"></param>
        /// <returns></returns>
        private List<TimePeriod> GetMergePeriod(TimePeriod period1, TimePeriod period2, bool ignoreRecordType)
        {
            List<TimePeriod> result = new List<TimePeriod>();
            // Unless ignoreRecordType is set, periods of different types are never joined and an
            // empty list is returned.
            if (ignoreRecordType || (period1.RecordType == period2.RecordType))
            {
                DateTime start = DateTime.Now;
                DateTime end = DateTime.Now;

                // The comparisons use >= and <=, so periods that only touch are merged. For
                // example, 8:00–9:00 and 9:00–10:00 reach the branch below and become 8:00–10:00.
                if (period1.StartTime >= period2.StartTime)
                {
                    if (period1.StartTime <= period2.EndTime)
                    {
                        if (period1.EndTime >= period2.EndTime)
                        {
                            start = period2.StartTime;
                            end = period1.EndTime;

                            TimePeriod newInstance = new TimePeriod();
                            newInstance.StartTime = start;
                            newInstance.EndTime = end;
                            // A merged period is a new instance with only StartTime, EndTime and
                            // RecordType set, and it takes period2's type.
                            newInstance.RecordType = period2.RecordType;

                            result.Add(newInstance);
                        }
                        else
                        {
                            // period1 lies wholly inside period2, so the existing period2 object
                            // is returned and period1 drops out of the list.
                            result.Add(period2);
                        }
                    }
                    else
                    {
                        result.Add(period1);
                        result.Add(period2);
                    }
                }
                else
                {
                    if (period1.EndTime >= period2.StartTime)
                    {
                        if (period1.EndTime >= period2.EndTime)
                        {
                            // period2 lies wholly inside period1, so period1 itself survives.
                            result.Add(period1);
                        }
                        else
                        {
                            start = period1.StartTime;
                            end = period2.EndTime;
                            TimePeriod newInstance = new TimePeriod();
                            newInstance.StartTime = start;
                            newInstance.EndTime = end;
                            newInstance.RecordType = period2.RecordType;
                            result.Add(newInstance);
                        }
                    }
                    else
                    {
                        result.Add(period1);
                        result.Add(period2);
                    }
                }
            }

            return result;
        }
    
        /// <summary>
        /// 复位渲染状态
        /// </summary>
        public void ResetRedrawStatus()
        {
            // A period shared between a camera list and the sum list is reset once from each list.
            foreach (CameraRecord record in _recList)
            {
                foreach (TimePeriod period in record.PeriodList)
                {
                    TimePeriod timeBarRecord = period as TimePeriod;					
                    timeBarRecord.ResetRedrawStatus();
                }
            }

            // The sum and overlap lists are reset once, whatever the number of cameras.
            foreach (TimePeriod period in _sumRecord.PeriodList)
            {
                TimePeriod timeBarRecord = period as TimePeriod;
                timeBarRecord.ResetRedrawStatus();
            }

            foreach (TimePeriod period in _repeatPeriodList)
            {
                TimePeriod timeBarRecord = period as TimePeriod;
                timeBarRecord.ResetRedrawStatus();
            }
        }

        public TimeToolLine()
        {
            // WPF measures dash lengths in multiples of the pen thickness, so at thickness 1 this
            // draws 4 px dashes with 2 px gaps.
            SolidColorBrush blackBrush = new SolidColorBrush(Colors.Black);
            DashStyle dashStyle = new DashStyle();
            dashStyle.Dashes.Add(4);
            dashStyle.Dashes.Add(2);
            _selectionRectPen = new Pen(blackBrush, 1) { DashStyle = dashStyle };
        }
    }
}
