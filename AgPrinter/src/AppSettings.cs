/*
 * Stores one printer name as XML in a file beside the executable, named after the entry assembly.
 * Save rewrites the whole file each time, and Get reads it back or returns empty settings when no
 * file exists yet.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace AgPrinter
{
    public class AppSettings
    {
        public static string AppName => Path.GetFileNameWithoutExtension(System.Reflection.Assembly.GetEntryAssembly().Location);
        public static string AppVersion => Application.ProductVersion;

        private static string GetSettingsFilePath()
        {
            // For an entry assembly AgPrinter.exe, this gives
            // BaseDirectory\AgPrinter.Settings.xml.
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, $"{AppName}.Settings.xml");
        }

        public string PrinterName { get; set; }

        public static void Save(AppSettings settings)
        {
            var filePath = GetSettingsFilePath();

            using var fs = File.Create(filePath);
            var serializer = new XmlSerializer(typeof(AppSettings));
            serializer.Serialize(fs, settings);
        }

        public static AppSettings Get()
        {
            var filePath = GetSettingsFilePath();

            // A missing file yields defaults with a null PrinterName, so a first run needs no
            // existing file.
            if (!File.Exists(filePath))
            {
                return new AppSettings();
            }

            using var fs = File.OpenRead(filePath);
            var serializer = new XmlSerializer(typeof(AppSettings));
            return (AppSettings)serializer.Deserialize(fs);
        }
    }
}
