/*
 * Sets process-wide WinForms defaults: visual styles, GDI-based text rendering and system-aware
 * DPI scaling.
 */
namespace DataMaintenance
{
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            // Throws once any window exists, so Initialize must run before the first form is
            // created.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.SetHighDpiMode(System.Windows.Forms.HighDpiMode.SystemAware);
        }
    }
}
