/*
 * Holds the details of one captured picture: its numeric id, the camera name, the capture date and
 * time, and the picture's full path.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFComponent.Model
{
    /// <summary>
    /// Although it derives from NotificationObject, every setter only stores its field and raises
    /// no change notification, so bound views do not see later changes on their own. Date and Time
    /// are kept as strings, not DateTime values.
    /// </summary>
    public class CapturePicInfo:NotificationObject
    {
        #region 字段
        private int _picId;
        private string _cameraName;
        private string _date;
        private string _time;
        private string _picUrl;
        #endregion

        #region 属性
        /// <summary>
        /// 抓拍图片的ID
        /// </summary>
        public int PicId
        {
            get { return _picId;}
            set { _picId = value; }
        }
        /// <summary>
        /// 关联的摄像头名称
        /// </summary>
        public string CameraName
        {
            get { return _cameraName ;}
            set { _cameraName = value; }
        }
        /// <summary>
        /// 抓拍的日期
        /// </summary>
        public string Date
        {
            get { return _date; }
            set { _date = value; }
        }
        /// <summary>
        /// 抓拍的时间
        /// </summary>
        public string Time
        {
            get { return _time ;}
            set { _time = value; }
        }
        /// <summary>
        ///抓拍检查图片的全路径
        /// </summary>
        public string PicUrl
        {
            get { return _picUrl ;}
            set { _picUrl = value; }
        }
        #endregion

        #region 构造函数
        public CapturePicInfo()
        {

        }
        #endregion
    }
}
