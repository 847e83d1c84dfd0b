/*
 * Provides static application details: the name from the entry assembly's file name, the product
 * version, a per-user roaming data folder named after the app, and the base directory.
 */
using System.Windows.Forms;

namespace AgFingerprint
{
    internal class AppSettings
    {
        public static string AppName => Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location);

        public static string AppVersion => Application.ProductVersion;

        public static string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppName);

        /// <summary>
        /// The trailing separator is stripped so callers can append path parts themselves.
        /// </summary>
        public static string CurrentLocation => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
    }
}
