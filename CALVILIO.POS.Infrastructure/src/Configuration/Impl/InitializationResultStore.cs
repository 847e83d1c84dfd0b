/*
 * Persists an InitializationResult through the shared ObjectPersister base and stores it in
 * initialization.result.xml. The parameterless constructor places that file in the folder of the
 * executing assembly. The other constructor accepts any path.
 */
using System.IO;
using System.Reflection;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class InitializationResultStore : ObjectPersister<InitializationResult>
    {
        static string DefaultInitializationResultFile
        {
            get
            {
                var location = Assembly.GetExecutingAssembly().Location;
                return Path.Combine(Path.GetDirectoryName(location), "initialization.result.xml");
            }
        }

        public InitializationResultStore() : this(DefaultInitializationResultFile){ }

        public InitializationResultStore(string settingsFile) : base(settingsFile) { }
    }
}
