/*
 * Creates a database filled by WorkplaceDataLoader for the --workplace switch. When the parameters
 * contain "--xml", the value that follows it is given to the loader as the XML to import. No
 * success message is shown.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{

    public class CreateWorkplaceDBCommand : CreateDBCommandBase
    {
        public CreateWorkplaceDBCommand(
            IObjectPersister<HibernateSettings> hibernateSettingsStore,
            WorkplaceDataLoader dataLoader,
            IDBCreator dbCreator,
            IDefaultApplicationLanguageStore languageStore)
            : base(dataLoader, dbCreator, hibernateSettingsStore, languageStore)
        {
        }

        protected override void ConfigureDataLoader(IDataLoader dataLoader, CommandLineArgs args)
        {
			// Example: the parameters ["--xml", "a.xml"] give index 0, so "a.xml" is passed.
			// Without "--xml", the loader is left unchanged.
			var index = args.CommandParams.IndexOf("--xml"); 
            if (index >= 0)
            {
                ((WorkplaceDataLoader) dataLoader).UseXmlToImport(args.CommandParams[index + 1]);
            }
        }
    }
}
