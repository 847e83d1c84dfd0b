/*
 * Sets process-wide WinForms defaults (visual styles, GDI+ text rendering, no DPI awareness, an
 * 8.25-point default font) and must run before any window is created.
 */
namespace AgFingerprint
{
    internal static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();

            Application.SetCompatibleTextRenderingDefault(true);

            Application.SetHighDpiMode(HighDpiMode.DpiUnaware);

            Application.SetDefaultFont(new Font(new FontFamily(@"Microsoft Sans Serif"), 8.25f, FontStyle.Regular, GraphicsUnit.Point));
        }
    }
}
