/*
 * Carries a logged message and whether it is an error to logger event subscribers, in the shape
 * LogEventHandler expects.
 */
using System;

namespace Common.SimpleLogger.Events
{
    public class LogEvent : EventArgs
    {
        public string Message { get; private set; } = string.Empty;
        public bool IsError { get; private set; }

        public LogEvent(string msg, bool is_error) 
        {
            Message = msg;
            IsError = is_error;
        }
    }

    public delegate void LogEventHandler(object sender, LogEvent e);
}
