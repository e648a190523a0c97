// Starts the OnlineCloudService stand-in: mono CloudService.exe <port>
using System;
using System.Threading;

namespace CloudServiceStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8731;
            using (new CloudServiceHost(port))
            {
                Console.WriteLine("OnlineCloudService stand-in on http://127.0.0.1:{0}/", port);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
