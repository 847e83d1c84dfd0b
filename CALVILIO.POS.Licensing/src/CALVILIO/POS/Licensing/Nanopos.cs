using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace CALVILIO.POS.Licensing
{
    /// <summary>
    /// What the lite (Nanopos) installation leaves behind for the first registration of its lite
    /// licences: an owner data file next to the program (an owner element with the same fields as a
    /// licence owner) and a scheduled task that starts the validation again until it succeeds.
    /// </summary>
    public static class Nanopos
    {
        public const string OwnerDataFileName = "nanopos_owner.xml";

        public const string ScheduledTaskName = "NanoposLicenseValidation";

        private static string OwnerDataFile
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, OwnerDataFileName); }
        }

        /// <summary>
        /// True while the installation's owner data has not been cleaned up.
        /// </summary>
        public static bool ThereIsPendingData()
        {
            return File.Exists(OwnerDataFile);
        }

        /// <summary>
        /// The owner written by the installation, or the empty owner when there is none.
        /// </summary>
        public static LicenseOwner ReadOwnerData()
        {
            if (!File.Exists(OwnerDataFile)) return new LicenseOwner();

            var doc = new XmlDocument();
            doc.Load(OwnerDataFile);
            return LicenseParser.ReadOwner(doc.DocumentElement);
        }

        public static void TryDeleteScheduledTask()
        {
            try
            {
                var startInfo = new ProcessStartInfo("schtasks", "/Delete /TN \"" + ScheduledTaskName + "\" /F")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(startInfo))
                {
                    process?.WaitForExit(10000);
                }
            }
            catch (Exception)
            {
                // No task scheduler here, or no such task: nothing left to delete.
            }
        }

        public static void TryDeleteConfigFiles()
        {
            try
            {
                File.Delete(OwnerDataFile);
            }
            catch (Exception)
            {
                // Left for the next run to delete.
            }
        }
    }
}
