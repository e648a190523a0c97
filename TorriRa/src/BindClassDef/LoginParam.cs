/*
 * Holds the address, port, user name and password entered for a login, and raises PropertyChanged
 * after each setter stores its value, so two-way bindings and code see the same values.
 */
using System.ComponentModel;

namespace TorriRa.BindClassDef
{
    public class LoginParam : INotifyPropertyChanged
    {
        private string _ip;
        /// <summary>
        /// Port starts at 0 and the strings at null; nothing here validates the address or the port
        /// range.
        /// </summary>
        private int _iPort;
        private string _userName;
        private string _password;

        public string Ip
        {
            get { return _ip; }
            set
            {
                _ip = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Ip"));
            }
        }

        public int IPort
        {
            get { return _iPort; }
            set
            {
                _iPort = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("IPort"));
            }
        }

        public string UserName
        {
            get { return _userName; }
            set
            {
                _userName = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("UserName"));
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Password"));
            }
        }

        /// <summary>
        /// Empty constructor: every field keeps its default until it is assigned.
        /// </summary>
        public LoginParam()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
