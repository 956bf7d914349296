/*
 * Appends timestamped lines to a log file in the current working directory.
 */
using System;
using System.IO;

namespace NE.Common
{
    /// <summary>
    /// 日志：追加到工作目录下的日志文件
    /// </summary>
    public static class WriteLog
    {
        public const string LOG_FILENAME = "DevLog.txt";

        public static void log(string msg)
        {
            // Each entry is the local time to the second, a space, then msg and a newline; the
            // file is created if it is missing.
            File.AppendAllText(LOG_FILENAME, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + msg + Environment.NewLine);
        }
    }
}
