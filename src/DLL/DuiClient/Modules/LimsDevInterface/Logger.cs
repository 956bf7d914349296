/*
 * Writes a titled exception to the file log as one appended entry.
 */
using System;

namespace NE.Common
{
    public static class Logger
    {
        /// <summary>
        /// 把标题和异常写入日志
        /// </summary>
        public static void LogException(string title, Exception ex)
        {
            // The concatenation calls ex.ToString, so the message and the stack trace both reach
            // the log.
            WriteLog.log(title + "：" + ex);
        }
    }
}
