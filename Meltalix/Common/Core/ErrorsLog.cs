using Common.SimpleLogger;
using System;

namespace Common.Core
{
    /// <summary>
    /// The program's log of errors caught on screens.
    /// </summary>
    public static class ErrorsLog
    {
        public static void AddErrorLog(Exception ex)
        {
            LogFile.AddLogEx(ex, "ErrorsLog");
        }
    }
}
