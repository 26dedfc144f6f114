using System;

namespace VinWin.Analizer.Events
{
    /// <summary>
    /// One line of the debt-collection load log.
    /// </summary>
    public class LogEvent : EventArgs
    {
        public LogMessageType Type { get; private set; }
        public string Message { get; private set; }

        public LogEvent(LogMessageType type, string message)
        {
            Type = type;
            Message = message;
        }
    }
}
