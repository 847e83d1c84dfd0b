/*
 * Sets process-wide WinForms defaults before any form exists: visual styles, GDI+ compatible text
 * rendering, DPI-unaware scaling and an 8.25-point Microsoft Sans Serif default font.
 */
namespace CALVILIO.POS.Wizard
{
    using System.Drawing;
    using System.Windows.Forms;

    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);
            Application.SetHighDpiMode(HighDpiMode.DpiUnaware);
            Application.SetDefaultFont(new Font(new FontFamily("Microsoft Sans Serif"), 8.25f, FontStyle.Regular, GraphicsUnit.Point));
        }
    }
}
