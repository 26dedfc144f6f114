using System;
using System.Runtime.InteropServices;

namespace Antidatum
{
    public static class IdleTimeHelper
    {
        [StructLayout(LayoutKind.Sequential)]
        private struct LASTINPUTINFO
        {
            public uint cbSize;
            public uint dwTime;
        }

        [DllImport("user32.dll")]
        private static extern bool GetLastInputInfo(ref LASTINPUTINFO plii);

        /// <summary>
        /// Idle time
        /// </summary>
        /// <returns>Time elapsed since the last user input</returns>
        public static TimeSpan GetIdleTime()
        {
            LASTINPUTINFO lastinput = new LASTINPUTINFO();
            // cbSize must hold the struct size before the call.
            lastinput.cbSize = (uint)Marshal.SizeOf(lastinput);
            bool read;
            try
            {
                read = GetLastInputInfo(ref lastinput);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                // No user32 here: idle time counts from the last input the program's windows saw.
                return DateTime.Now - InputActivityFilter.LastInputTime;
            }
            if (!read)
            {
                // On failure this reports no idle time, so no prompt follows.
                return TimeSpan.Zero;
            }

            // Both tick counts wrap after about 49.7 days. Subtracting and then casting to uint
            // keeps the difference correct across the wrap.
            return TimeSpan.FromMilliseconds((uint)(Environment.TickCount - (int)lastinput.dwTime));
        }
    }
}
