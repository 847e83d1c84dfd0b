/*
 * Creates a database filled by RetailDataLoader for the --retail switch. The store name from the
 * command line is handed to the loader before loading, and a success message is shown at the end.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.Common.Localization;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{

    public class CreateRetailDBCommand : CreateDBCommandBase
    {
        public CreateRetailDBCommand(RetailDataLoader dataLoader, IDBCreator dbCreator, IObjectPersister<HibernateSettings> hibernateSettingsStore, IDefaultApplicationLanguageStore defaultApplicationLanguageStore)
            : base(dataLoader, dbCreator, hibernateSettingsStore, defaultApplicationLanguageStore)
        {
        }

        /// <summary>
        /// The cast holds because the constructor only accepts a RetailDataLoader, and the base
        /// hands back that same instance. The base calls this before LoadData, so the store is set
        /// in time.
        /// </summary>
        protected override void ConfigureDataLoader(IDataLoader dataLoader, CommandLineArgs commandLineArgs)
        {
            ((RetailDataLoader)dataLoader).SetStore(commandLineArgs.StoreName);
        }

        /// <summary>
        /// Both the text and the caption are fixed strings here, unlike the other success messages,
        /// which use a localized caption.
        /// </summary>
        public override void AfterExecute(CommandLineArgs commandLineArgs)
        {
            MessageBox.Show("Base de datos de ejemplo generada con éxito.", @"Atención", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
