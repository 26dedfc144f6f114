using System;
using System.Threading;
using Antidatum;
using Antidatum.Events;
using Antidatum.Interfaces;
using Xunit;

namespace Program.Tests.Desktop
{
    public class WatchdogTests
    {
        /// <summary>
        /// A dialog that never commits. Shown is static so the count covers every instance the
        /// watchdog creates from the type.
        /// </summary>
        public class UnansweredDialog : IInfoDialog
        {
            public static int Shown;
            public int CloseSeconds { get; set; }
            public bool UserCommit => false;
            public void ShowDlg() => Interlocked.Increment(ref Shown);
        }

        [Fact]
        public void Watchdog_AsksAndClosesTheAppAfterIdleTime()
        {
            var watchdog = new AntidatumMain();
            watchdog.Init(typeof(UnansweredDialog));
            // With a timeout of 0 the idle event comes at once, and the 25-second wait bounds the
            // test.
            watchdog.TimeoutInMinut = 0;
            NoActionEvent fired = null;
            using (var done = new ManualResetEventSlim())
            {
                watchdog.NoActionEvent += (s, e) => { fired = e; done.Set(); };
                watchdog.Start();
                Assert.True(done.Wait(TimeSpan.FromSeconds(25)));
            }

            Assert.True(fired.CloseApp);
            Assert.Equal(1, UnansweredDialog.Shown);
        }
    }
}
