// Stands in for the WinForms members that .NET 6 added and that .NET Framework 4.8 and Mono lack:
// the HighDpiMode enum, Application.SetHighDpiMode and Application.SetDefaultFont, which every
// program's ApplicationConfiguration.Initialize calls. The two methods are C# 14 static extension
// members of Application, declared in the global namespace so that calls written as
// Application.SetHighDpiMode(...) or System.Windows.Forms.Application.SetDefaultFont(...) compile
// unchanged in any file of a project that references this one.

using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// How a program asks the system to scale its windows for the screen's DPI.
    /// </summary>
    public enum HighDpiMode
    {
        DpiUnaware,
        SystemAware,
        PerMonitor,
        PerMonitorV2,
        DpiUnawareGdiScaled
    }
}

public static class WinFormsCompatExtensions
{
    extension(Application)
    {
        /// <summary>
        /// On Windows, any DPI-aware mode makes the process DPI aware (the one level .NET
        /// Framework offers through user32); an unaware mode is the process's default. Elsewhere
        /// there is no DPI setting, so only the unaware modes hold. Returns whether the mode holds.
        /// </summary>
        public static bool SetHighDpiMode(HighDpiMode highDpiMode)
        {
            bool unaware = highDpiMode == HighDpiMode.DpiUnaware || highDpiMode == HighDpiMode.DpiUnawareGdiScaled;
            if (unaware)
            {
                return true;
            }
            return Environment.OSVersion.Platform == PlatformID.Win32NT && SetProcessDPIAware();
        }

        /// <summary>
        /// Makes the font the one that Control.DefaultFont returns, so every control created
        /// afterwards without a font of its own uses it.
        /// </summary>
        public static void SetDefaultFont(Font font)
        {
            if (font == null)
            {
                throw new ArgumentNullException(nameof(font));
            }

            // Mono keeps the default font in its current theme; .NET Framework in a static field of
            // Control.
            var themeEngine = typeof(Control).Assembly.GetType("System.Windows.Forms.ThemeEngine");
            if (themeEngine != null)
            {
                var theme = themeEngine.GetProperty("Current", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)?.GetValue(null);
                var field = theme == null ? null : FindFontField(theme.GetType(), "default_font", BindingFlags.Instance);
                field?.SetValue(theme, font);
                return;
            }
            FindFontField(typeof(Control), "defaultFont", BindingFlags.Static)?.SetValue(null, font);
        }
    }

    private static FieldInfo FindFontField(Type type, string name, BindingFlags kind)
    {
        for (var t = type; t != null; t = t.BaseType)
        {
            var field = t.GetField(name, kind | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
            if (field != null && field.FieldType == typeof(Font))
            {
                return field;
            }
        }
        return null;
    }

    [DllImport("user32.dll")]
    private static extern bool SetProcessDPIAware();
}
