using System;
using System.Windows.Forms;

namespace Antidatum
{
    /// <summary>
    /// Notes the time of the last keyboard or mouse input the program's windows receive. Where the
    /// system's own last-input time cannot be read (no user32, as under Mono), idle time is measured
    /// from this.
    /// </summary>
    public sealed class InputActivityFilter : IMessageFilter
    {
        private const int WM_KEYFIRST = 0x0100, WM_KEYLAST = 0x0109, WM_MOUSEFIRST = 0x0200, WM_MOUSELAST = 0x020E;

        private static InputActivityFilter instance;

        public static DateTime LastInputTime { get; private set; } = DateTime.Now;

        /// <summary>
        /// Starts watching the input of the calling (UI) thread; the idle time counts from now.
        /// </summary>
        public static void Register()
        {
            LastInputTime = DateTime.Now;
            if (instance == null)
            {
                instance = new InputActivityFilter();
                Application.AddMessageFilter(instance);
            }
        }

        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg >= WM_KEYFIRST && m.Msg <= WM_KEYLAST) || (m.Msg >= WM_MOUSEFIRST && m.Msg <= WM_MOUSELAST))
            {
                LastInputTime = DateTime.Now;
            }
            return false;
        }
    }
}
