/*
 * Persists ResellerSettings through the shared ObjectPersister base in reseller.settings.xml. The
 * default path is built from the application location of a new SystemEnvironment each time it is
 * read.
 */
using CALVILIO.POS.Infrastructure.System.Impl;
using System.IO;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class ResellerSettingsStore : CALVILIO.POS.Infrastructure.System.Impl.ObjectPersister<ResellerSettings>
    {
        public static string DefaultSettingsFile
        {
            get
            {
                return Path.Combine(new CALVILIO.POS.Infrastructure.System.Impl.SystemEnvironment().ApplicationLocation, "reseller.settings.xml");
            }
        }

        public ResellerSettingsStore() : this(DefaultSettingsFile) { }

        public ResellerSettingsStore(string settingsFile) : base(settingsFile) { }
    }
}
