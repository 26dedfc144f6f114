/*
 * Event arguments carrying one text message, empty unless one is given.
 */
using System;

namespace Common.Konektor.Events
{
    public class InfoEvent : EventArgs
    {
        public string Msg { get; set; } = string.Empty;


        public InfoEvent(string msg)
        {
            Msg = msg;
        }
    }
}
