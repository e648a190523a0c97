/*
 * Outcome record: a message, a success flag, and a playback control with its type.
 */
namespace AppCamera
{
    public class ResultValue
    {
        /// <summary>
        /// Starts empty rather than null.
        /// </summary>
        private string m_Result = string.Empty;
        public string Result { get { return m_Result; } set { m_Result = value; } }

        private bool m_IsOK;
        public bool IsOK { get { return m_IsOK; } set { m_IsOK = value; } }

        /// <summary>
        /// No setter or constructor exists, so this and PlayControl stay at defaults: the enum's
        /// zero value and null.
        /// </summary>
        private PlayControlType m_PlayControlType;
        public PlayControlType PlayControlType {get{ return m_PlayControlType;}}

        private System.Windows.Forms.Control m_PlayControl;
        public System.Windows.Forms.Control PlayControl { get { return m_PlayControl; } }
    }
}
