/*
 * Entry point that sets up log4net from log4net.config, attaches a global exception handler and
 * runs one MaintenanceJob. The job runs in dry-run mode when the "--dry-run" argument is given.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using CALVILIO.POS.ApplicationCore.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;

namespace DataMaintenance
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // To customize application configuration such as set high DPI settings or default font,
            // see https://aka.ms/applicationconfiguration.
            ApplicationConfiguration.Initialize();

            // Configured before GetLogger and the first log call so that both use the file's
            // settings.
            XmlConfigurator.Configure(new FileInfo("log4net.config"));
            ILog logger = LogManager.GetLogger(typeof(Program));

            const string line = "------";
            logger.WarnFormat("{0} Arrancado Importador de Datos {0}", line);

            var exceptionHandler = new GlobalExceptionHandler(logger);
            exceptionHandler.AttachToUnhandledExceptions();

            var dryRun = IsDryRun(args);
            
            new MaintenanceJob(logger, dryRun).Execute();
            // Logged even when the job failed, because Execute catches and logs its own
            // exceptions.
            logger.WarnFormat("{0} Finalizado Importador de Datos {0}", line);
        }

        private static bool IsDryRun(string[] args)
        {
            // Matching is exact and case-sensitive: "--dry-run" matches, while "--DRY-RUN" or
            // "--dry-run=1" do not.
            return args.Length > 0 && args.Contains("--dry-run");
        }
    }
}
