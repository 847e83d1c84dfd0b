/*
 * Starts the configuration tool: sets WinForms defaults and encodings, configures log4net and
 * begins machine-id generation. It then stops early if another instance already holds the named
 * mutex. Otherwise it installs global exception handlers, builds the container and runs the menu
 * presenter resolved from it, logging the start and the end. An exception that reaches either
 * handler is shown in an UnhandledExceptionView, and then the application exits.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using log4net;
using log4net.Config;
using CALVILIO.POS.ApplicationCore.UI;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing.Impl;
using CALVILIO.POS.PosConfiguration.Menu;
using CALVILIO.Stack.Castle;



using Msg = CALVILIO.POS.Common.Localization.Res.Msg;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Exceptions;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;

namespace CALVILIO.POS.PosConfiguration
{
    static class Program
    {
        /// <summary>
        /// The mutex is kept in a static field so it stays referenced for the whole process. As a
        /// local, the garbage collector could reclaim it and release ownership, letting a second
        /// instance start.
        /// </summary>
        private static Mutex singleInstanceMutex;

        [STAThread]
        static void Main()
        {
            // Registers the legacy code-page encodings, which .NET Core and later do not provide
            // by default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            // Must run before any form is created, because SetCompatibleTextRenderingDefault
            // throws once the first window exists.
            ApplicationConfiguration.Initialize();


            var systemEnvironment = new SystemEnvironment();

            // The relative path is resolved against the current working directory.
            // ConfigureAndWatch also reloads the logging settings whenever the file changes.
            XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));
            var logger = LogManager.GetLogger(typeof(Program));

            logger.WarnFormat("------ Arrancada aplicación '{0}' - 'v{1}' ------", systemEnvironment.ApplicationName, systemEnvironment.ApplicationVersion);
            logger.LogEnvironmentInfo();

            // Comenzar a generar el Id. de máquina en segundo plano.
            MachineIdGenerator.BeginBackgroundGeneration();

            bool singleInstanceApp;
            // Asks for initial ownership of a named mutex. singleInstanceApp comes back false when
            // another process already created a mutex with this name.
            singleInstanceMutex = new Mutex(true,
                 "{5B0DB4EC-D22D-4c23-8DD2-0083ADA91292}",
                 out singleInstanceApp);

            // - Si la aplicación ya está en ejecución, mostrar un error y terminar
            // la aplicación.
            // - Si no se está ejecutando, ejecutar normalmente.
            if (!singleInstanceApp)
            {
                logger.WarnFormat("Abortando ejecución de {0} porque ya está siendo ejecutado", systemEnvironment.ApplicationName);
                MessageBox.Show(Localize.Text(Msg.MSG_AGORA_IS_ALREADY_EXECUTED),
                    Common.Localization.Localize.Text(Common.Localization.Res.Common.WARNING),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                singleInstanceMutex.Close();

                return;
            }

            // The handlers are attached after the single-instance check and before the container
            // is built, so failures in Configure or in the menu reach HandleUnexpectedException.
            AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
            Application.ThreadException += OnThreadException;

            UIThreadChecker.Initialize(new ControlBasedUIThreadChecker());

            new ContainerConfigurator().Configure();

            var menu = IoC.Resolve<IMenuViewPresenter>();
            menu.Run();

            logger.WarnFormat("------ Terminada aplicación '{0}' - 'v{1}' ------", systemEnvironment.ApplicationName, systemEnvironment.ApplicationVersion);
        }

        private static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnexpectedException(e.Exception);
        }

        private static void HandleUnexpectedException(Exception ex)
        {
            // The view is created directly rather than resolved from the container, so it does not
            // depend on Configure having succeeded.
            var unhandledExceptionView = new UnhandledExceptionView();
            unhandledExceptionView.BindTo(ex);

            unhandledExceptionView.ShowOwnedDialog();

            Application.Exit();
        }

        private static void OnUnhandledException(object sender,
            UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed object and may not be an Exception. In that case an
            // exception carrying the localized unknown-error text is shown instead.
            HandleUnexpectedException(args.ExceptionObject as Exception ?? new Exception(Localize.Text(Msg.MSG_UNKNOWN_ERROR)));
        }
    } 

    static class ApplicationConfiguration
    {
        /// <summary>
        /// Initializes the application using the current application configuration.
        /// </summary>
        public static void Initialize()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(true);
            Application.SetHighDpiMode(HighDpiMode.DpiUnaware);
            string fontName = "Microsoft Sans Serif";
            float fontSize = 8.25f;
            Application.SetDefaultFont(new System.Drawing.Font(new System.Drawing.FontFamily(fontName), fontSize, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point));
        }
    }
}
