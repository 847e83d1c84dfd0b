/*
 * Stores license XML files in the application folder and reads them back. Files are named by
 * serial, with a "lic_" or "mod_" prefix depending on whether the content is a module.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.System;


namespace CALVILIO.POS.Infrastructure.Licensing.Impl
{
    public class LocalLicenseStore : ILocalLicenseStore
    {
        private readonly System.ISystemEnvironment environment;
        private readonly IFileSystem fileSystem;

        public LocalLicenseStore(System.ISystemEnvironment environment, IFileSystem fileSystem)
        {
            this.environment = environment;
            this.fileSystem = fileSystem;
        }

        public LicenseContent[] GetAll()
        {
            var folder = environment.ApplicationLocation;           
            // Union drops paths that appear in both lists, and each matching file is parsed in
            // turn.
            IEnumerable<string> all = fileSystem.GetDirectoryFiles(folder, "lic_*.xml").Union(fileSystem.GetDirectoryFiles(folder, "mod_*.xml"));

            // Parsing runs per file, so one malformed file makes the whole call fail.
            return all.Select(file => LicenseContent.CreateFromXml(fileSystem.ReadAllText(file))).ToArray();
        }

        public void Add(LicenseContent licenseContent)
        {
            // Files written here match the patterns GetAll searches, so a stored license is found
            // on the next read.
            var path = GetPathFromSerial(licenseContent.Serial, licenseContent.IsModule);
            fileSystem.WriteAllText(path, licenseContent.Value);
        }

        private string GetPathFromSerial(string serial, bool isModule)
        {
            var prefix = isModule ? "mod" : "lic";
            // Example: a module content with serial "ABC" goes to "mod_ABC.xml" in the application
            // folder.
            return global::System.IO.Path.Combine(environment.ApplicationLocation, string.Format("{0}_{1}.xml", prefix, serial));
        }
    }
}
