using System;

namespace Pms.Common.Log
{
    /// <summary>
    /// 日志模块
    /// </summary>
    public enum LogModule
    {
        Data,
    }

    /// <summary>
    /// 日志
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// Writes one line with the time, the module and the message to standard error.
        /// </summary>
        public static void Error(LogModule module, string message)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, module, message);
        }
    }
}
