/*
 * Polls system idle time every ten seconds and asks the user to confirm presence once it reaches
 * TimeoutInMinut minutes. Init stores the dialog type, registers the input filter and builds the
 * timer, so it must run before Start or Stop. While idle, polling pauses and a new dialog is
 * shown; confirming resumes it, otherwise NoActionEvent is raised with CloseApp set.
 */
using Antidatum.Events;
using Antidatum.Interfaces;
using System;
using System.Timers;

namespace Antidatum
{
    public class AntidatumMain
    {
        private Timer timer;
        private Type infoDialog;
        public int TimeoutInMinut { get; set; } = 30;
        /// <summary>
        /// Time of initialization
        /// </summary>
        public DateTime LastActiveTime { get; private set; }

        public event NoActionHandler NoActionEvent;

        /// <summary>
        /// The type needs a public parameterless constructor and must implement IInfoDialog,
        /// because each timeout creates it through Activator and casts it.
        /// </summary>
        public void Init(Type infoDialog)
        {
            this.infoDialog = infoDialog;
            LastActiveTime = DateTime.Now;
            InputActivityFilter.Register();
            timer = new Timer
            {
                Interval = TimeSpan.FromSeconds(10).TotalMilliseconds
            };
            timer.Elapsed += Timer_Elapsed;
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            var idle = IdleTimeHelper.GetIdleTime();
            if (idle.TotalMinutes < TimeoutInMinut)
            {
                return;
            }

            // Stopping first keeps later ticks from opening more dialogs while this one is up.
            timer.Stop();

            IInfoDialog dialog = (IInfoDialog)Activator.CreateInstance(infoDialog);
            dialog.ShowDlg();
            if (dialog.UserCommit)
            {
                timer.Start();
                if (isRandom)
                {
                    RandomTimeOutInMin(minMin, maxMin);
                }
            }
            else
            {
                OnNoActionEvent(new NoActionEvent { CloseApp = true });
            }
        }

        protected virtual void OnNoActionEvent(NoActionEvent e)
        {
            NoActionEvent?.Invoke(this, e);
        }

        private int minMin, maxMin;
        private bool isRandom;
        public void RandomTimeOutInMin(int min, int max)
        {
            isRandom = true;
            minMin = min;
            maxMin = max;

            Random random = new Random();
            // Random.Next excludes max, so bounds 5 and 10 give 5 to 9 minutes.
            TimeoutInMinut = random.Next(min, max);
        }
    }
}
