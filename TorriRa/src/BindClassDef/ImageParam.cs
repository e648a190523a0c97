/*
 * Holds hue, contrast, brightness and saturation for binding; each setter stores the value and
 * raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    public class ImageParam : INotifyPropertyChanged
    {
        /// <summary>
        /// Hue starts at -1, outside the commented 0~255 range, while the other three start at 0;
        /// the setters do no range check, so 300 is stored as 300.
        /// </summary>
        private int _hue = -1; // 色调[0~255],主要用于活体检测机器ATM机等设备
        private int _contrast; // 对比度[0~255]
        private int _bright; // 亮度[0~255]
        private int _saturation; // 饱和度[0~255], 主要用于老款json协议

        public int Hue
        {
            get { return _hue; }
            set
            {
                _hue = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Hue"));
            }
        }

        public int Contrast
        {
            get { return _contrast; }
            set
            {
                _contrast = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Contrast"));
            }
        }

        public int Bright
        {
            get { return _bright; }
            set
            {
                _bright = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Bright"));
            }
        }

        public int Saturation
        {
            get { return _saturation; }
            set
            {
                _saturation = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Saturation"));
            }
        }

        /// <summary>
        /// Null until something subscribes; the ?. calls skip it then.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
    }
}
