/*
 * Verifies the machine before the wizard runs: the configured SQL Server database accepts a
 * connection, at least one printer exists, and the Ágora Windows service is installed. Each check
 * throws with a localized message on failure, and Check turns the first failure into an error box
 * and a false result, so the later checks are skipped.
 */
namespace CALVILIO.POS.Wizard
{
    using Common.Localization;
    using static Common.Localization.Res;
    using Infrastructure.Configuration.Impl;
    using Infrastructure.System;
    using Infrastructure.System.Impl;
    using Microsoft.Data.SqlClient;
    using System;
    using System.Data.Common;
    using System.Windows.Forms;
    using Wizard.Services.Impl;


    public class EnvironmentChecker
    {
        private readonly HibernateSettingsStore store;

        public EnvironmentChecker(HibernateSettingsStore store)
        {
            this.store = store;
        }

        /// <summary>
        /// Called from a thread-pool worker in InitializationController, hence the message box goes
        /// through UIThreadChecker; any exception type, not only the ones thrown here, yields
        /// false.
        /// </summary>
        public bool Check(Control splashScreen)
        {
            try
            {
                this.EnsureCanConnectToDB();
                EnsureThereAreAtLeastOnePrinter();
                EnsureAgoraServiceIsInstalled();
                return true;
            }
            catch (Exception ex)
            {
                UIThreadChecker.Invoke(() => MessageBox.Show(splashScreen, Localize.Text(Msg.MSG_WIZARD_ERROR, ex.Message), Localize.Text(Common.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Error));
                return false;
            }
        }

        private static void EnsureThereAreAtLeastOnePrinter()
        {
            var printerProvider = new PrinterProvider();

            if (printerProvider.GetSystemPrinters().Length == 0)
            {
                throw new ApplicationException(Localize.Text(Msg.MSG_THERE_ARE_NOT_PRINTERS));
            }
        }

        private static void EnsureAgoraServiceIsInstalled()
        {
            var windowsServiceManager = new ServiceControlManager();            
            bool isInstalled;
            try
            {
                isInstalled = windowsServiceManager.IsInstalled("Ágora");
            }
            catch (NotImplementedException)
            {
                // Mono has no Windows service control manager to ask (ServiceController throws
                // NotImplementedException there), so the check cannot be made; RestartServer
                // reports the service it cannot restart at the end.
                return;
            }
            if(!isInstalled)
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_AGORA_SERVICE_IS_NOT_INSTALLED, "Ágora"));
            }
        }

        /// <summary>
        /// Opens and immediately closes a connection using the connection string from the stored
        /// NHibernate settings. Only DbException, which SqlException derives from, is rewrapped;
        /// exceptions from loading the settings propagate unchanged. Program also calls this to
        /// decide whether a database already exists.
        /// </summary>
        public void EnsureCanConnectToDB()
        {
            try
            {
                using (var conn = new SqlConnection(store.Load().ConnectionString))
                {
                    conn.Open();
                }
            }
            catch (DbException ex)
            {
                throw new ApplicationException(Localize.Text(Msg.MSG_CANNOT_CONNECT_TO_DATABASE, ex.Message));
            }
        }
    }
}
