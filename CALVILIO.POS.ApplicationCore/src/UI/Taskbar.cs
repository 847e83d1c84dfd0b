using System;
using System.Runtime.InteropServices;

namespace CALVILIO.POS.ApplicationCore.UI
{
    /// <summary>
    /// The Windows taskbar, which the point of sale may hide; Show brings it back. Other systems
    /// have no such taskbar, and there it does nothing.
    /// </summary>
    public static class Taskbar
    {
        private const int SW_SHOW = 5;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowText);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int command);

        public static void Show()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            var handle = FindWindow("Shell_TrayWnd", null);
            if (handle != IntPtr.Zero)
            {
                ShowWindow(handle, SW_SHOW);
            }
        }
    }
}
