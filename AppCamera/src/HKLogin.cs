/*
 * Plain login data: server address, port and credentials, form size, and the monitoring points,
 * whose list starts empty rather than null.
 */
using System.Collections.Generic;

namespace AppCamera
{
    /// <summary>
    /// 登录参数，由启动参数经 LitJson 映射而来，所有值均为字符串
    /// </summary>
    public class HKLogin
    {
        public string ip;
        public string port;
        public string userName;
        public string password;
        public string formWidth;
        public string formHeight;
        public List<HKCamera> hkCamera = new List<HKCamera>();
    }
}
