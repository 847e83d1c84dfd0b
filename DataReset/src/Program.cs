/*
 * Runs a console tool that deletes operational data from the database after safety checks. Main
 * first sets up Windows Forms rendering, log4net from log4net.config and a global handler for
 * unhandled exceptions. It then refuses to run on a hub client and asks the operator for an
 * explicit yes. Only then does it hand the reset to DBDataReset, configured from
 * hibernate.cfg.xml, and time the run. Every status message goes through Log, so the console and
 * the log file show the same text.
 */
using System;
using System.IO;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using log4net;
using log4net.Config;

namespace DataReset
{
    class Program
    {
        /// <summary>
        /// Assigned at the start of Main; Log dereferences it, so nothing may log before that
        /// assignment.
        /// </summary>
        private static ILog logger;

        static void Main()
        {
            ApplicationConfiguration.Initialize();
            XmlConfigurator.Configure(new FileInfo("log4net.config"));
            logger = LogManager.GetLogger(typeof(Program));
            var globalExceptionHandler = new GlobalExceptionHandler(logger);
            globalExceptionHandler.AttachToUnhandledExceptions();

            if (!CheckInstallationType())
                return;

            Log("Atención: Está a punto de eliminar tickets, entradas y salidas de caja, cierres, entradas de mercancía, inventariado, etc.");
            Log("¿Realmente desea continuar (s/N)?");

            var line = Console.ReadLine();
            // Only "s" or "S" continues; pressing Enter (null or empty) or typing anything else
            // cancels, so "no" is the default.
            if (string.IsNullOrEmpty(line) || line.ToUpper() != "S")
            {
                Log("Operación cancelada");
                return;
            }

            Log("Reseteando base de datos...");

            // Timing starts after confirmation, so it leaves out the operator's wait; 2.5 seconds
            // prints as 2.500 because of the F3 format.
            var time = DateTime.Now;
            var hibernateSettingsStore = new HibernateSettingsStore();
            var hibernateSettings = hibernateSettingsStore.Load();
            ResetDataBase(hibernateSettings.ConnectionString);
            Log(string.Format("Proceso finalizado con éxito en {0:F3} segundos", DateTime.Now.Subtract(time).TotalSeconds));
        }

        private static bool CheckInstallationType()
        {
            var serverSettingsStore = new ServerSettingsStore();
            var serverSettings = serverSettingsStore.Load();

            if (serverSettings.InstallationType == InstallationType.HubClient)
            {
                Log("No se puede ejecutar esta herramienta en un cliente de central");
                return false;
            }

            return true;
        }

        private static void ResetDataBase(string connectionString)
        {
            var fileSystem = new FileSystem();
            var dataReset = new DBDataReset(fileSystem, "hibernate.cfg.xml");
            try
            {
                // Passing Log as the callback sends the reset's progress messages to both the
                // console and the log file.
                dataReset.Reset(Log, false);
            }
            catch (Exception ex)
            {
                // The exception is caught here, so it never reaches the global handler; its full
                // detail goes only to the log file.
                logger.Error("Error al resetear la base de datos", ex);
                Log("No se pudo resetear la base de datos: " + ex.Message);
            }
        }

        private static void Log(string message)
        {
            Console.WriteLine(message);
            logger.Warn(message);
        }
    }
}
