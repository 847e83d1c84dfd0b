/*
 * Entry point that either installs the app or runs a fingerprint enrollment. It first waits until
 * it can open the shared log file, which serialises concurrent instances. It then hooks global
 * exception handlers, checks that the reader runtime is installed and registers a URL protocol
 * handler that points at the deployed executable. With arguments it enrolls on the first reader;
 * without them it copies itself into the data folder. Failures end in HandleUnexpectedException,
 * and the log is disposed last so that a waiting instance can continue.
 */
using DPUruNet;

namespace AgFingerprint
{
    static class Program
    {
        /// <summary>
        /// Log file
        /// </summary>
        public static Log log;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ApplicationConfiguration.Initialize();

            try
            {
                // Must come before any logging, because this call is what creates the log.
                WaitForOtherInstancesToExit();

                log.Debug("**** Iniciando " + AppSettings.AppName + " versión " + AppSettings.AppVersion);

                AppDomain.CurrentDomain.UnhandledException += OnUnhandledDomainException!;
                Application.ThreadException += OnThreadException!;

                Application.EnableVisualStyles();

                // Returns before protocol registration or deployment when the reader runtime is
                // missing.
                if (!CheckInstallation.IsInstalled())
                {
                    MessageBox.Show(@"Para usar esta aplicación debe instalar o actualizar antes los drivers del lector de huellas.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }


                EnsureProtocolIsRegistered();


                // Any argument means an enrollment request, whose first element the presenter
                // parses; no arguments means an install run.
                if (args != null && args.Length > 0)
                {
                    RegisterFingerprint(args);
                }
                else
                {
                    DeployFiles();

                    MessageBox.Show(@"La aplicación para registrar huellas ha sido instalada correctamente." + "\r\n\r\n" + @"A continuación puede dar de alta las huellas de usuarios desde la administración de Ágora.", "Información", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                log.Debug(string.Format("**** Finalizado {0} versión {1}", AppSettings.AppName, AppSettings.AppVersion));
            }
            catch (Exception ex)
            {
                HandleUnexpectedException(ex);
            }
            finally
            {
                log.Dispose();
            }
        }

        static void RegisterFingerprint(string[] args)
        {
            var readers = ReaderCollection.GetReaders();

            // With no reader connected, the ArgumentException reaches Main's catch and is shown to
            // the user.
            var reader = readers.FirstOrDefault() ?? throw new ArgumentException("No se ha detectado ningún lector de huellas");

            new RegisterFingerprintPresenter(log, reader).Run(args);
        }



        static void DeployFiles()
        {
            log.Debug("Instalando " + AppSettings.AppName);

            if (Directory.Exists(AppSettings.DataFolder))
            {
                log.Debug("Borrando carpeta " + AppSettings.DataFolder + " anterior");

                // The old folder is deleted recursively, so anything else stored in it is lost
                // before the executable is copied again.
                Directory.Delete(AppSettings.DataFolder, true);
            }

            log.Debug("Creando carpeta " + AppSettings.DataFolder);

            Directory.CreateDirectory(AppSettings.DataFolder);

            log.Debug("Copiando " + AppSettings.AppName + ".exe en " + AppSettings.DataFolder);

            CopyExeTo(AppSettings.DataFolder);
        }

        static void CopyExeTo(string path)
        {
            var fileName = AppSettings.AppName + ".exe";
            var sourceFile = Path.Combine(AppSettings.CurrentLocation, fileName);
            var destinationFile = Path.Combine(path, fileName);

            // Reads the whole file into memory and overwrites any existing copy at the
            // destination.
            byte[] fileContents = File.ReadAllBytes(sourceFile);

            File.WriteAllBytes(destinationFile, fileContents);
        }

        static void EnsureProtocolIsRegistered()
        {
            log.Debug("Registrando protocolo " + AppSettings.AppName.ToLower() + " para que ejecute " + ExeFilePath);

            // Registered on every run, even before deployment, with the lowercase app name as the
            // scheme and the executable inside the data folder as the target.
            RegisterHelper.RegisterProtocolHandler(AppSettings.AppName.ToLower(), ExeFilePath);
        }

        private static string ExeFilePath => Path.Combine(AppSettings.DataFolder, string.Format("{0}.exe", AppSettings.AppName));

        static void WaitForOtherInstancesToExit()
        {
            // Retries every 100 ms, with no limit, for as long as the log file cannot be opened.
            while (log == null)
            {
                try
                {
                    // Si otra instancia tiene abierto este log, esto eonza y se espera a que se libere
                    log = new Log(Path.Combine(AppSettings.CurrentLocation, string.Format("{0}.log.txt", AppSettings.AppName)));
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnexpectedException(e.Exception);
        }

        /// <summary>
        /// Shows the error, logs it as fatal and asks the message loop to exit; this relies on the
        /// log already existing.
        /// </summary>
        static void HandleUnexpectedException(Exception ex)
        {
            Messages.ShowError("Error al registrar huella: {0}", ex.Message);

            log.Fatal("Error inesperado", ex);

            Application.Exit();
        }

        static void OnUnhandledDomainException(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is not guaranteed to be an Exception, so any other thrown object is
            // replaced by a generic one.
            var ex = (args.ExceptionObject as Exception) ?? new Exception("Error desconocido");

            HandleUnexpectedException(ex);
        }
    }
}
