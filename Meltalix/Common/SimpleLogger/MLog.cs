/*
 * Logs asynchronously. Callers build a timestamped line and enqueue it, and one background thread
 * per instance drains the queue into a daily UTF-8 file, fileName_dd_MM_yyyy.log, kept open with
 * AutoFlush. After construction only the worker thread touches the writer, so no lock guards it.
 * Subscribers get a LogEvent on the caller's thread once the line is queued. Dispose stops intake,
 * then waits for the worker to write what is queued and close the file.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;
using Common.SimpleLogger.Events;

namespace Common.SimpleLogger
{
    public sealed class MLog : IDisposable
    {
        public event LogEventHandler LogEventDelegate;

        private readonly BlockingCollection<string> _queue = new BlockingCollection<string>(new ConcurrentQueue<string>());
        private readonly Thread _worker;
        private readonly string _datetimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private readonly string _dir;
        private readonly string _fileName;

        private StreamWriter _writer;
        private DateTime _currentDate;
        private volatile bool _disposed;

        internal MLog(string dir, string fileName)
        {
            _dir = dir;
            _fileName = fileName;

            Directory.CreateDirectory(dir);

            _currentDate = DateTime.Today;
            _writer = CreateWriter(_currentDate);

            // A background thread does not keep the process alive, so lines still queued at exit
            // without Dispose can be lost.
            _worker = new Thread(ProcessQueue)
            {
                IsBackground = true,
                Name = "MLog.Writer." + fileName
            };

            _worker.Start();
        }

        private void ProcessQueue()
        {
            try
            {
                // Blocks while the queue is empty, and ends only after CompleteAdding once the
                // last queued line has been taken.
                foreach (var line in _queue.GetConsumingEnumerable())
                {
                    try
                    {
                        RotateIfNeeded();
                        _writer.WriteLine(line);
                    }
                    catch
                    {
                        // A line that cannot be written is dropped; the worker keeps draining.
                    }
                }
            }
            catch
            {
            }
            finally
            {
                _writer?.Dispose();
            }
        }

        /// <summary>
        /// Rotation is decided when a line is written, so a line queued just before midnight and
        /// written after it lands in the next day's file. If opening the new file throws,
        /// _currentDate stays old and the next line retries.
        /// </summary>
        private void RotateIfNeeded()
        {
            var day = DateTime.Today;
            if (day == _currentDate)
            {
                return;
            }

            _writer.Dispose();
            _writer = CreateWriter(day);
            _currentDate = day;
        }

        private StreamWriter CreateWriter(DateTime date)
        {
            var filePath = Path.Combine(_dir, $"{_fileName}_{date:dd_MM_yyyy}.log");

            // FileShare.Read lets other readers open the file while this writer holds it.
            return new StreamWriter(
                new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Read),
                Encoding.UTF8) { AutoFlush = true };
        }

        private void LogInternal(string level, string text, bool isError)
        {
            if (_disposed || string.IsNullOrWhiteSpace(text))
            {
                return;
            }

            var line = DateTime.Now.ToString(_datetimeFormat) + " [" + level + "] " + text;
            try
            {
                // Add throws once CompleteAdding has run, for example if Dispose runs just after
                // the _disposed check. The line is then dropped and no event is raised.
                _queue.Add(line);
            }
            catch
            {
                return;
            }

            try
            {
                LogEventDelegate?.Invoke(this, new LogEvent(text, isError));
            }
            catch
            {
            }
        }

        public void Info(string text) => LogInternal("INFO", text, false);
        public void Debug(string text) => LogInternal("DEBUG", text, false);
        public void Trace(string text) => LogInternal("TRACE", text, false);
        public void Warning(string text) => LogInternal("WARNING", text, false);
        public void Error(string text) => LogInternal("ERROR", text, true);
        public void Fatal(string text) => LogInternal("FATAL", text, true);

        public void Error(string title, Exception ex)
        {
            if (ex == null)
            {
                Error(title);
                return;
            }

            // The title sits on its own line above the formatted chain, so an empty title leaves a
            // leading line break.
            LogInternal("ERROR", title + Environment.NewLine + FormatException(ex), isError: true);
        }

        public void Error(Exception ex)
        {
            Error(string.Empty, ex);
        }

        private static string FormatException(Exception ex)
        {
            var sb = new StringBuilder();
            int depth = 0;

            // Walks the whole InnerException chain. Depth 0 is labelled "Exception:", the next
            // "InnerException 1:", and so on, with a blank line after each entry that TrimEnd
            // removes at the end.
            while (ex != null)
            {
                sb.AppendLine(
                    depth == 0
                        ? "Exception: " + ex.GetType().FullName
                        : $"InnerException {depth}: {ex.GetType().FullName}");
                sb.AppendLine(ex.Message);

                if (!string.IsNullOrWhiteSpace(ex.StackTrace))
                {
                    sb.AppendLine("StackTrace:");
                    sb.AppendLine(ex.StackTrace);
                }

                sb.AppendLine();
                ex = ex.InnerException;
                depth++;
            }

            return sb.ToString().TrimEnd();
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            // CompleteAdding lets the worker finish draining, and Join waits until its finally
            // block has closed the file. Only then is the queue disposed, because the worker reads
            // it until Join returns.
            _disposed = true;
            _queue.CompleteAdding();
            _worker.Join();
            _queue.Dispose();
        }
    }
}
