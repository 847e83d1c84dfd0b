/*
 * Handles the user's connection test: it asks the checker about the connection string and reports
 * success or the error in a message box. When only the database is missing, it offers to create it
 * and load default data in the default language, and failures while creating are shown and logged
 * instead of propagated.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.ServerCfgApplication.Management.Server;
using CALVILIO.Windows.Forms;
using log4net;
using System;
using System.Windows.Forms;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class CheckConnectionController : ICheckConnectionController
    {
        private readonly IConnectionChecker connectionChecker;
        private readonly IDBCreator dbCreator;
        private readonly IMessageBoxProvider messageBoxProvider;
        private readonly DefaultDataLoader dataLoader;
        private readonly IDefaultApplicationLanguageStore languageStore;
        private readonly ILog logger;
        /// <summary>
        /// Set at the start of every Execute and read by CreateDB, so it must be assigned before
        /// CreateDB runs.
        /// </summary>
        private HibernateSettings hibernateSettings;

        public CheckConnectionController(IConnectionChecker connectionChecker, IDBCreator dbCreator, IMessageBoxProvider messageBoxProvider, DefaultDataLoader dataLoader, ILog logger, IDefaultApplicationLanguageStore languageStore)
        {
            this.connectionChecker = connectionChecker;
            this.languageStore = languageStore;
            this.dbCreator = dbCreator;
            this.logger = logger;
            this.messageBoxProvider = messageBoxProvider;
            this.dataLoader = dataLoader;
        }

        public void Execute(HibernateSettings settings)
        {
            this.hibernateSettings = settings;
            CheckConnectionResult result = this.connectionChecker.Check(settings.ConnectionString);

            if (result == CheckConnectionResult.OK)
            {
                this.messageBoxProvider.Show(Localize.Text(Res.Msg.MSG_CHECK_CONNECTION_SUCCESS), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
                return;
            }

            // A missing database is the one failure that can be repaired here; every other non-OK
            // result just shows its message.
            if (result == CheckConnectionResult.DATABASE_NOT_FOUND)
            {
                this.CreateDB();
            }
            else
            {
                this.ShowError(result.Message, result.Exception);
            }
        }

        private void ShowError(string message, Exception exception)
        {
            // The same localized text goes to the user and, with the exception, to the log at Info
            // level.
            this.messageBoxProvider.Show(Localize.Text(Res.Msg.MSG_CHECK_CONNECTION_ERROR, message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
            this.logger.Info(Localize.Text(Res.Msg.MSG_CHECK_CONNECTION_ERROR, message), exception);
        }

        private void CreateDB()
        {
            DialogResult yesNo = this.messageBoxProvider.ShowYesNo(Localize.Text(Res.Msg.MSG_CHECK_CONNECTION_DATABASE_DOES_NOT_EXIST), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Question);
            // Choosing No leaves everything unchanged, with no further message.
            if (yesNo == DialogResult.Yes)
            {
                try
                {
                    // The schema must exist before the default data is loaded into it; if creation
                    // throws, loading is skipped.
                    this.dbCreator.CreateFrom(this.hibernateSettings);
                    this.dataLoader.LoadData(this.hibernateSettings, this.languageStore.GetDefaultLanguageCode());
                }
                catch (Exception ex)
                {
                    // Only the exception message is shown to the user, while the full exception
                    // goes to the log.
                    this.messageBoxProvider.Show(Localize.Text(Res.Msg.MSG_CHECK_CONNECTION_ERROR_WHILE_CREATING_DATABASE, ex.Message), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Error);
                    this.logger.Info("No ha sido posible crear la base de datos", ex);
                }
            }
        }
    }
}
