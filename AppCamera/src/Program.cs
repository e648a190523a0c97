/*
 * Entry point: configures Windows Forms rendering, then runs Form1 with the command-line arguments
 * until it closes.
 */
using System;
using System.Windows.Forms;

namespace AppCamera
{
    static class Program
    {
        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            // Must run before any window is created, or it throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1(args));
        }
    }
}
