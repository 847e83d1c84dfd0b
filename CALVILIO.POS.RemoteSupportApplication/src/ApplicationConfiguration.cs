namespace CALVILIO.POS.RemoteSupportApplication
{
    /// <summary>
    /// Standard Windows Forms startup settings, applied before any window is created.
    /// </summary>
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
        }
    }
}
