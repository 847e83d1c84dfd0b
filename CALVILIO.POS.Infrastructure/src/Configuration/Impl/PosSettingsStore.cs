/*
 * Persists PosSettings through the shared ObjectPersister base in pos.settings.xml. The default
 * path is built from the application location of a new SystemEnvironment each time the property is
 * read.
 */
using CALVILIO.POS.Infrastructure.System.Impl;
using System.IO;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class PosSettingsStore : CALVILIO.POS.Infrastructure.System.Impl.ObjectPersister<PosSettings>
    {
        public static string DefaultSettingsFile
        {
            get
            {
                return Path.Combine(new CALVILIO.POS.Infrastructure.System.Impl.SystemEnvironment().ApplicationLocation, "pos.settings.xml");
            }
        }

        public PosSettingsStore() : this(DefaultSettingsFile) { }

        public PosSettingsStore(string settingsFile) : base(settingsFile) { }
    }
}
