using Common.Core.Interfaces;
using Common.Core.Items;
using System;

namespace Common.Core.View.Dialogs
{
    /// <summary>
    /// A progress dialog whose work also gets the dialog, to set the step count and end the task.
    /// </summary>
    public class LoggerDialog : ProgressWithLogDialog, ILoggerDialog
    {
        private readonly Action<IProgress<ProgressItem>, object, ILoggerDialog> work;

        public LoggerDialog(string title, Action<IProgress<ProgressItem>, object, ILoggerDialog> work, object option)
            : base(title, null, option)
        {
            this.work = work;
        }

        protected override void RunWork(IProgress<ProgressItem> progress, object option)
        {
            work(progress, option, this);
        }

        void ILoggerDialog.SetMaxValue(int max)
        {
            Invoke((Action)(() => SetMaxValue(max)));
        }

        /// <summary>
        /// The task is over: the dialog closes when its work returns.
        /// </summary>
        public void EndTask()
        {
            AutoClose = true;
        }
    }
}
