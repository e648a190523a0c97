/*
 * Holds a preset number and name for binding; both setters store the value and then raise
 * PropertyChanged only when a handler is attached.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    public class PresetOper : INotifyPropertyChanged
    {
        /// <summary>
        /// PresetId starts at -1 and PresetName as an empty string until a caller assigns them.
        /// </summary>
        private int _presetId = -1;
        private string _presetName = string.Empty;

        public int PresetId
        {
            get { return _presetId; }
            set
            {
                _presetId = value;
                if (null != PropertyChanged)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("PresetId"));
                }
            }
        }

        public string PresetName
        {
            get { return _presetName; }
            set
            {
                _presetName = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("PresetName"));
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
