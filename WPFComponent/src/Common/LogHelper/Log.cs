/*
 * Sends error and info messages to the System.Diagnostics.Trace listeners.
 */
using System;
using System.Diagnostics;

namespace WPFComponent.Common.LogHelper
{
    /// <summary>
    /// 日志，写入 System.Diagnostics.Trace
    /// </summary>
    public static class Log
    {
        public static void Error(string message)
        {
            Trace.TraceError(message);
        }

        public static void Error(string message, Exception ex)
        {
            // The exception's ToString (type, message, stack trace) is appended with no separator;
            // a null ex adds nothing.
            Trace.TraceError(message + ex);
        }

        public static void Error(Exception ex)
        {
            Trace.TraceError(ex.ToString());
        }

        public static void Info(string message, Exception ex)
        {
            Trace.TraceInformation(message + ex);
        }
    }
}
