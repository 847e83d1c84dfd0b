/*
 * Creates a database filled by RestaurantDataLoader for the --restaurant switch, then reports
 * success in an information message box.
 */
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{

    public class CreateRestaurantDBCommand : CreateDBCommandBase
    {
        public CreateRestaurantDBCommand(
            RestaurantDataLoader dataLoader,
            IDBCreator dbCreator,
            IObjectPersister<HibernateSettings> hibernateSettingsStore,
            IDefaultApplicationLanguageStore languageStore)
            : base(dataLoader, dbCreator, hibernateSettingsStore, languageStore)
        {
        }

        /// <summary>
        /// Runs only after creation and loading have both finished. The text is a fixed Spanish
        /// string, while the caption comes from the localized warning resource.
        /// </summary>
        public override void AfterExecute(CommandLineArgs commandLineArgs)
        {
            MessageBox.Show("Base de datos para restaurante generada con éxito.", Localize.Text(Res.Common.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
