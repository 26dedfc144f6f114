/*
 * Writes synchronously to one UTF-8 file per day, named fileName_dd_MM_yyyy.log, in the directory
 * the constructor creates. Every level method, including the exception overloads once they flatten
 * the exception to text, goes through WriteFormattedLog. That method prefixes a millisecond
 * timestamp and a padded level tag. WriteLine then opens, appends and closes the file under an
 * instance lock. Write failures are swallowed, so logging never throws to the caller.
 */
using Common.SimpleLogger.Events;
using System;
using System.IO;
using System.Text;

namespace Common.SimpleLogger
{
    public class Logger
    {
        [Flags]
        private enum LogLevel { TRACE, INFO, DEBUG, WARNING, ERROR, FATAL }

        private const string FILE_EXT = ".log";
        private readonly string datetimeFormat;
        private readonly object fileLock = new object();
        private readonly string dir = string.Empty;
        private readonly string fileName = string.Empty;

        public event LogEventHandler LogEventDelegate;
        public Logger(string dir, string fileName)
        {
            this.datetimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
            this.dir = dir;
            this.fileName = fileName;

            Directory.CreateDirectory(dir);
        }

        protected virtual void OnLogEvent(LogEvent e)
        {
            // Copy to a temporary variable to be thread-safe.
            var delegateRef = LogEventDelegate;
            delegateRef?.Invoke(this, e);
        }

        /// <summary>
        /// Wraps a message in a LogEvent and raises it to LogEventDelegate subscribers. The level
        /// methods below only write to the file and do not call it.
        /// </summary>
        protected void AddEvent(string msg, bool is_error)
        {
            var log_event = new LogEvent(msg, is_error);
            OnLogEvent(log_event);
        }

        public void Debug(string text)
        {
            WriteFormattedLog(LogLevel.DEBUG, text);
        }

        public void Error(string text)
        {
            WriteFormattedLog(LogLevel.ERROR, text);
        }

        public void Error(Exception ex)
        {
            Error(string.Empty, ex);
        }

        /// <summary>
        /// ex must be non-null. When an inner exception exists, only its message, stack trace and
        /// source are written, one level deep, and the outer exception's details are left out.
        /// </summary>
        public void Error(string title, Exception ex)
        {
            var stb = new StringBuilder();
            if (ex.InnerException == null)
            {
                stb.Append(ex.Message + "\n");
                if (!string.IsNullOrEmpty(ex.StackTrace))
                    stb.Append("StackTrace: " + ex.StackTrace + "\n");

                if (!string.IsNullOrEmpty(ex.Source))
                    stb.Append("Source: " + ex.Source + "\n");
            }
            else
            {

                stb.Append(ex.InnerException.Message + "\n");
                if (!string.IsNullOrEmpty(ex.InnerException.StackTrace))
                {
                    stb.Append("StackTrace: " + ex.InnerException.StackTrace + "\n");
                }

                if (!string.IsNullOrEmpty(ex.InnerException.Source))
                {
                    stb.Append("Source: " + ex.InnerException.Source + "\n");
                }
            }

            // With title "Load" and message "boom", and no stack trace or source, the text is
            // "Load - boom" once the trailing newline is trimmed below.
            string new_text = !string.IsNullOrEmpty(title) ? $"{title} - {stb}" : stb.ToString();

            WriteFormattedLog(LogLevel.ERROR, new_text.TrimEnd('\n'));
        }

        public void Fatal(string text)
        {
            WriteFormattedLog(LogLevel.FATAL, text);
        }

        public void Info(string text)
        {
            WriteFormattedLog(LogLevel.INFO, text);
        }

        public void Trace(string text)
        {
            WriteFormattedLog(LogLevel.TRACE, text);
        }

        public void Warning(string text)
        {
            WriteFormattedLog(LogLevel.WARNING, text);
        }

        private void WriteLine(string text, bool append = false)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return;
                }

                // The date is read from DateTime.Today on each write, so the first line after
                // midnight starts a new file.
                string filePath = Path.Combine(dir, $"{fileName}_{DateTime.Today:dd_MM_yyyy}{FILE_EXT}");

                // The lock is per instance, so it serialises only the writes made through this
                // Logger.
                lock (fileLock)
                {
                    // The writer is opened and disposed for each line. Passing append as false
                    // would truncate the day's file, but WriteFormattedLog always passes true.
                    using var writer = new StreamWriter(filePath, append, Encoding.UTF8);
                    writer.WriteLine(text);
                }
            }
            catch { }
        }

        private void WriteFormattedLog(LogLevel level, string text)
        {
            // Each tag plus its padding is 10 characters, for example "[WARNING] " and "[INFO]
            // ", so messages start in the same column.
            var nameText = level switch
            {
                LogLevel.TRACE => DateTime.Now.ToString(datetimeFormat) + " [TRACE]   ",
                LogLevel.INFO => DateTime.Now.ToString(datetimeFormat) + " [INFO]    ",
                LogLevel.DEBUG => DateTime.Now.ToString(datetimeFormat) + " [DEBUG]   ",
                LogLevel.WARNING => DateTime.Now.ToString(datetimeFormat) + " [WARNING] ",
                LogLevel.ERROR => DateTime.Now.ToString(datetimeFormat) + " [ERROR]   ",
                LogLevel.FATAL => DateTime.Now.ToString(datetimeFormat) + " [FATAL]   ",
                _ => string.Empty,
            };

            WriteLine(nameText + text, true);
        }
    }
}
