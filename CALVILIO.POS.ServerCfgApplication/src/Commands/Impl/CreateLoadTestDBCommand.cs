/*
 * Creates a database filled by LoadTestDataLoader for the --load-test switch, then reports success
 * in a message box.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{

    public class CreateLoadTestDBCommand : CreateDBCommandBase
    {
        public CreateLoadTestDBCommand(LoadTestDataLoader dataLoader, IDBCreator dbCreator, IObjectPersister<HibernateSettings> hibernateSettingsStore, IDefaultApplicationLanguageStore languageStore)
            : base(dataLoader, dbCreator, hibernateSettingsStore, languageStore)
        {
        }

        /// <summary>
        /// Runs only after the base Execute has created the database and loaded the data. The
        /// message text is fixed Spanish, while the caption is localized.
        /// </summary>
        public override void AfterExecute(CommandLineArgs commandLineArgs)
        {
            MessageBox.Show("Base de datos para test de carga generada con éxito.", Localize.Text(Res.Common.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
