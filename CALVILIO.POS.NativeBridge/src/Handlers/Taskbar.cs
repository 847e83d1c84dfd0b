namespace CALVILIO.POS.NativeBridge.Handlers
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hides the Windows taskbar while a device screen is shown, so it cannot be reached from the
    /// point of sale, and shows it again afterwards. Other systems have no such taskbar.
    /// </summary>
    public static class Taskbar
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr FindWindow(string className, string windowText);

        [DllImport("user32.dll")]
        private static extern bool ShowWindow(IntPtr hWnd, int command);

        public static void Hide() => SetVisible(SW_HIDE);

        public static void Show() => SetVisible(SW_SHOW);

        private static void SetVisible(int command)
        {
            if (global::System.Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }

            var handle = FindWindow("Shell_TrayWnd", null);
            if (handle != IntPtr.Zero)
            {
                ShowWindow(handle, command);
            }
        }
    }
}
