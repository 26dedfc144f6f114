/*
 * Event data for inactivity; CloseApp is set when no confirmation comes.
 */
using System;

namespace Antidatum.Events
{
    public delegate void NoActionHandler(object sender, NoActionEvent e);

    public class NoActionEvent : EventArgs
    {
        public bool CloseApp { get; set; }
    }
}
