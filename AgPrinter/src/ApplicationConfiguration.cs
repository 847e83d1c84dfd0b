/*
 * Sets process-wide Windows Forms defaults (visual styles, compatible text rendering, no DPI
 * scaling, one default font), so it must run before any window exists.
 */
using System.Drawing;
using System.Windows.Forms;

namespace AgPrinter;

internal static class ApplicationConfiguration
{
    public static void Initialize()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(defaultValue: true);
        Application.SetHighDpiMode(HighDpiMode.DpiUnaware);

        Application.SetDefaultFont(new Font(new FontFamily("Microsoft Sans Serif"), 8.25F, FontStyle.Regular, GraphicsUnit.Point));
    }
}
