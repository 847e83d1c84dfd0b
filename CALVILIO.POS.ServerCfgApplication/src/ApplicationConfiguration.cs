/*
 * Sets process-wide WinForms defaults before any form is created: visual styles, GDI+ compatible
 * text rendering, no DPI awareness and an 8.25 point Microsoft Sans Serif default font.
 */
using System.Linq;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication
{
    // Code from WinForms.app.generated.cs https://github.com/dotnet/winforms/blob/main/docs/project-docs/app-model-in-winforms.md#winformsappgeneratedcs-file
    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(true);
            // DpiUnaware lets Windows bitmap-scale the windows on high-DPI screens instead of the
            // layouts resizing themselves.
            System.Windows.Forms.Application.SetHighDpiMode(HighDpiMode.DpiUnaware);
            System.Windows.Forms.Application.SetDefaultFont(new System.Drawing.Font(new System.Drawing.FontFamily("Microsoft Sans Serif"), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point));
        }
    }
}
