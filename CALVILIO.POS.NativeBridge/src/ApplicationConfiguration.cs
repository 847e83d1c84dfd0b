/*
 * Sets process-wide Windows Forms defaults for visual styles, GDI+ text rendering, DPI handling
 * and the default font.
 */
namespace CALVILIO.POS.NativeBridge
{
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Infrastructure;
    using CALVILIO.POS.Infrastructure.Extensions;
    using CALVILIO.POS.Infrastructure.System;
    using CALVILIO.POS.NativeBridge.Handlers;
    using log4net;
    using log4net.Config;
    using System.Windows.Forms;

    static class ApplicationConfiguration
    {
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            // This must run before the first window is created; otherwise
            // SetCompatibleTextRenderingDefault throws InvalidOperationException.
            Application.SetCompatibleTextRenderingDefault(true);
            // With DpiUnaware, Windows does the scaling and stretches the rendered bitmap on
            // high-DPI screens.
            Application.SetHighDpiMode(HighDpiMode.DpiUnaware);
            Application.SetDefaultFont(new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point));
        }
    }
}
