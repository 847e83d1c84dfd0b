/*
 * Entry point of the wizard: sets up encodings, WinForms defaults, the working directory and
 * log4net, then runs InitializationController and exits with its outcome. The first command-line
 * argument picks the mode: --install skips the wizard entirely when a database is already
 * reachable, and --lite is passed through to the state factory.
 */
namespace CALVILIO.POS.Wizard
{
    using ApplicationCore.Common;
    using Infrastructure.Configuration.Impl;
    using Infrastructure.Logging;
    using Infrastructure.System.Impl;
    using Licensing.Impl;
    using log4net;
    using log4net.Config;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;
    using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;

    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Registers code-page encodings, which .NET Core and later do not provide by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            ApplicationConfiguration.Initialize();

            Cursor.Current = Cursors.WaitCursor;

            var environment = new SystemEnvironment();
            // Makes the relative log4net.config path resolve against the application folder.
            Directory.SetCurrentDirectory(environment.ApplicationLocation);
            XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));

            var logger = LogManager.GetLogger(typeof(Program));
            logger.WarnFormat("------ Arrancado wizard '{0}' - 'v{1}' ------", environment.ApplicationName, environment.ApplicationVersion);
            logger.LogEnvironmentInfo();
            new GlobalExceptionHandler(logger).AttachToUnhandledExceptions();
            MachineIdGenerator.BeginBackgroundGeneration();

            if (IsRunningInInstallMode(args) && TheDatabaseAlreadyExists())
            {
                logger.WarnFormat("No se ejecutará el wizard porque se está ejecutando en modo de instalación y ya existe una base de datos creada");
                Environment.Exit(0);
            }

            var initializationController = new InitializationController(IsRunningInInstallMode(args), IsRunningInLiteMode(args));
            initializationController.Start();

            logger.WarnFormat("------ Terminado wizard '{0}' - 'v{1}' ------", environment.ApplicationName, environment.ApplicationVersion);
            // Exit code 1 when start-up did not complete or the user cancelled, 0 otherwise.
            Environment.Exit(initializationController.State == null || initializationController.State.IsCancelled ? 1 : 0);
        }

        /// <summary>
        /// Any failure, including unreadable settings, counts as no database.
        /// </summary>
        private static bool TheDatabaseAlreadyExists()
        {
            try
            {
                new EnvironmentChecker(new HibernateSettingsStore()).EnsureCanConnectToDB();

                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool IsRunningInInstallMode(IEnumerable<string> args)
        {
            // Only the first argument counts: with "--install --lite" install mode is on and lite
            // mode is off; no arguments turns both off.
            return args.FirstOrDefault() == "--install";
        }

        private static bool IsRunningInLiteMode(IEnumerable<string> args)
        {
            return args.FirstOrDefault() == "--lite";
        }
    }
}
