/*
 * Template for commands that build a database and fill it. Execute loads the Hibernate settings,
 * creates the database from them, lets a subclass configure the loader, loads data in the default
 * application language, and finally calls AfterExecute. Subclasses supply the concrete IDataLoader
 * through the constructor and may override the two hooks.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{
    public class CreateDBCommandBase : ICommand
    {
        private readonly IDataLoader dataLoader;
        private readonly IDBCreator dbCreator;
        private readonly IDefaultApplicationLanguageStore languageStore;
        private readonly IObjectPersister<HibernateSettings> hibernateSettingsStore;

        public CreateDBCommandBase(IDataLoader dataLoader, IDBCreator dbCreator,
            IObjectPersister<HibernateSettings> hibernateSettingsStore, IDefaultApplicationLanguageStore languageStore)
        {
            this.dataLoader = dataLoader;
            this.languageStore = languageStore;
            this.dbCreator = dbCreator;
            this.hibernateSettingsStore = hibernateSettingsStore;
        }

        public void Execute(CommandLineArgs commandLineArgs)
        {
            var hibernateSettings = hibernateSettingsStore.Load();
            // The database must exist before LoadData runs, and both steps use the same settings
            // object.
            dbCreator.CreateFrom(hibernateSettings);
            // This hook runs after creation and before loading, so options set on the loader here
            // take effect in LoadData.
            ConfigureDataLoader(dataLoader, commandLineArgs);
            dataLoader.LoadData(hibernateSettings, languageStore.GetDefaultLanguageCode());
            AfterExecute(commandLineArgs);
        }

        /// <summary>
        /// Does nothing by default. The loader passed in is the same instance that was given to the
        /// constructor.
        /// </summary>
        protected virtual void ConfigureDataLoader(IDataLoader dataLoader, CommandLineArgs commandLineArgs)
        {
        }

        /// <summary>
        /// Reached only when loading returns without throwing. Does nothing by default.
        /// </summary>
        public virtual void AfterExecute(CommandLineArgs commandLineArgs)
        {
        }
    }
}
