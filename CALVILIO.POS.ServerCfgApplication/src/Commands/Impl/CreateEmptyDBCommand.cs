/*
 * Creates the database and fills it through DefaultDataLoader for the --empty switch. Neither hook
 * is overridden, so no loader options are set and no confirmation message is shown.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{

    public class CreateEmptyDBCommand : CreateDBCommandBase
    {
        public CreateEmptyDBCommand(IObjectPersister<HibernateSettings> hibernateSettingsStore, DefaultDataLoader dataLoader, IDBCreator dbCreator, IDefaultApplicationLanguageStore languageStore)
            : base(dataLoader, dbCreator, hibernateSettingsStore, languageStore)
        {
        }
    }
}
