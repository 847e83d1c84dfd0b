/*
 * Acts as installer, printer configurator or protocol-driven print client, depending on how the
 * program is started. It first opens the log, retrying while another instance holds the file, then
 * registers the URL protocol against the copy in the per-user data folder. With an argument it
 * decodes the URL into a download address, fetches the document and sends it raw to the configured
 * printer. Started from the data folder without arguments it shows the printer selector. Started
 * from anywhere else it copies itself into the data folder and starts that copy, which then takes
 * the selector branch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace AgPrinter
{
    internal static class Program
    {
        /// <summary>
        /// Stays null until WaitForOtherInstancesToExit succeeds; every other method writes to it
        /// without checking.
        /// </summary>
        static Log log;

        /// <summary>
        ///  The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            ApplicationConfiguration.Initialize();

            try
            {
                // Must come first: it assigns log, and every later step uses log.
                WaitForOtherInstancesToExit();
                
                log.Debug($"**** Iniciando {AppSettings.AppName} versión {AppSettings.AppVersion}");

                // The handlers are attached only after log exists, because
                // HandleUnexpectedException writes to it.
                AppDomain.CurrentDomain.UnhandledException += OnUnhandledDomainException;
                Application.ThreadException += OnThreadException;
                Application.EnableVisualStyles();

                // Runs on every start, so the protocol always points at ExeFilePath inside
                // DataFolder, not at the location this copy was launched from.
                EnsureProtocolIsRegistered();

                // A protocol launch passes the URL as args[0]; without arguments, the program's
                // location chooses between configuring and installing.
                if (args.Length > 0)
                {
                    RequestAndPrintDocument(args);
                }
                else if (CurrentLocation == DataFolder)
                {
                    ConfigPrinter();
                }
                else
                {
                    DeployFiles();
                    LaunchAgPrinter();
                }

                log.Debug($"**** Finalizado AgPrinter versión {AppSettings.AppVersion}");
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

        #region Files & Folders

        static string ExeFilePath => Path.Combine(DataFolder, $"{AppSettings.AppName}.exe");

        /// <summary>
        /// Per-user roaming folder named after the app; the installed copy lives here, and the
        /// protocol is registered against ExeFilePath inside it.
        /// </summary>
        static string DataFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppSettings.AppName);
        /// <summary>
        /// AppContext.BaseDirectory ends with a separator, and trimming it lets the comparison with
        /// DataFolder in Main match; that comparison is ordinal and case-sensitive.
        /// </summary>
        static string CurrentLocation => Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);

        static void DeployFiles()
        {
            log.Debug($"Instalando {AppSettings.AppName}");
            if (Directory.Exists(DataFolder))
            {
                log.Debug($"Borrando carpeta {DataFolder} anterior");
                // The recursive delete wipes any previous install, so the folder ends up holding
                // only the freshly copied exe.
                Directory.Delete(DataFolder, true);
            }

            log.Debug($"Creando carpeta {DataFolder}");
            Directory.CreateDirectory(DataFolder);

            log.Debug($"Copiando {AppSettings.AppName}.exe en {DataFolder}");
            CopyExeTo(DataFolder);
        }

        /// <summary>
        /// Loops until the log file can be opened; each IOException, such as the file being held by
        /// another running instance, causes a 100 ms wait and a retry, with no limit on attempts.
        /// </summary>
        static void WaitForOtherInstancesToExit()
        {
            while (log == null)
            {
                try
                {
                    log = new Log(Path.Combine(CurrentLocation, $"{AppSettings.AppName}.log.txt"));
                }
                catch (IOException)
                {
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Starts the installed copy with no arguments; its base directory is DataFolder, so it
        /// takes the configuration branch in Main, and this process does not wait for it.
        /// </summary>
        static void LaunchAgPrinter()
        {
            Process process = new Process();

            // Configure the process using the StartInfo properties.
            process.StartInfo.FileName = ExeFilePath;
            process.StartInfo.Arguments = "";
            process.StartInfo.WorkingDirectory = DataFolder;

            log.Debug($"Lanzando {ExeFilePath}");
            process.Start();
        }

        #endregion

        #region Register

        static void EnsureProtocolIsRegistered()
        {
            log.Debug($"Registrando protocolo {AppSettings.AppName.ToLower()} para que ejecute {ExeFilePath}");
            RegisterHelper.RegisterProtocolHandler(AppSettings.AppName.ToLower(), ExeFilePath);
        }

        #endregion

        #region Exe

        /// <summary>
        /// Reads the exe that sits next to the running process and writes it under the same name
        /// into path, overwriting any existing file.
        /// </summary>
        private static void CopyExeTo(string path)
        {
            var fileName = AppSettings.AppName + ".exe";
            var sourcePath = Path.Combine(CurrentLocation, fileName);
            var destPath = Path.Combine(path, fileName);

            var bytes = File.ReadAllBytes(sourcePath);
            File.WriteAllBytes(destPath, bytes);
        }

        /// <summary>
        /// Modal dialog; any exception while building or showing it is logged and reported, but the
        /// process carries on to Main's normal finish.
        /// </summary>
        static void ConfigPrinter()
        {
            try
            {
                log.Debug("Configurando impresora");

                var selectPrinterView = new SelectPrinterView();
                selectPrinterView.ShowDialog();
            }
            catch (Exception ex)
            {
                log.Debug("No se ha podido configurar la impresora", ex);

                MessageBox.Show(
                    $"No se ha podido configurar la impresora:\r\n" +                   
                    $"Error: {ex.Message}",
                    "Error"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Error
                );
            }
        }

        static void RequestAndPrintDocument(string[] args)
        {
            try
            {
                log.Debug(string.Format("Iniciando petición de impresión [args]: {0}", args));

                //Hay que distinguir entre una llamada a {appname}://settings/
                //que lo que quiere es que se lance el programa.
                //no tiene sentido que cuando se lanza el programa se intente realizar una impresión
                if (args[0].EndsWith("://settings/"))
                {
                    LaunchAgPrinter();
                    return;
                }

                var uri = UriHelper.GetConnectionUri(args[0]
                    .Split(new string[] { ":" }, StringSplitOptions.RemoveEmptyEntries)[1]
                    .Replace("/", string.Empty));

                log.Debug(string.Format("Realizando impresión args: {0}", args));
                log.Debug($"Host: {uri.Host}:{uri.Port}:{uri.Scheme}");

                // The whole body is buffered before printing, so a failed download prints nothing.
                byte[] documentContent = GetDocumentContent(uri);

                var settings = AppSettings.Get();
                var printer = new RawPrinter();

                // Two calls make two separate print jobs, a single zero byte first and then the
                // document; an empty PrinterName makes both calls return without printing or
                // error.
                printer.Print(settings.PrinterName, new byte[] { (byte)0x00 }); // Send null byte
                printer.Print(settings.PrinterName, documentContent); // Send print content
            }
            catch (Exception ex)
            {
                // Decoding, download and printer errors all end here: they are logged as fatal and
                // shown, and Main then finishes normally.
                log.Fatal("No se ha podido realizar la impresión", ex);
                MessageBox.Show(
                    $"No se ha podido realizar la impresión:\r\n" +
                    $"Error: {ex.Message}",
                    "Error"
                    , MessageBoxButtons.OK
                    , MessageBoxIcon.Error
                );
            }
        }

        /// <summary>
        /// Issues a blocking GET and returns the full body; a non-success status makes
        /// EnsureSuccessStatusCode throw HttpRequestException.
        /// </summary>
        private static byte[] GetDocumentContent(Uri requestUri)
        {
            var httpClientsHandler = new System.Net.Http.HttpClientHandler()
            {
                ServerCertificateCustomValidationCallback =
                (_, _, _, sslPolicyErrors) =>
                {
                    log.Debug("Validando certificado...");
                    // The certificate is accepted only when the platform reports no SSL policy
                    // errors; each validation is logged.
                    return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
                }
            };
            using var httpClient = new System.Net.Http.HttpClient(httpClientsHandler);
            using var request = new System.Net.Http.HttpRequestMessage(System.Net.Http.HttpMethod.Get, requestUri);
            using var response = httpClient.Send(request);
            response.EnsureSuccessStatusCode();

            using var responseContent = response.Content.ReadAsStream();
            using var memStream = new MemoryStream();

            responseContent.CopyTo(memStream);
            return memStream.ToArray();
        }

        #endregion

        #region Exception Handling

        static void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            HandleUnexpectedException(e.Exception);
        }

        /// <summary>
        /// Shows the message before logging, then asks the message loop to exit; both event
        /// handlers and Main's catch lead here.
        /// </summary>
        static void HandleUnexpectedException(Exception ex)
        {
            MessageBox.Show("Error al imprimir: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            log.Fatal($"Error inesperado", ex);
            Application.Exit();
        }

        static void OnUnhandledDomainException(object sender, UnhandledExceptionEventArgs args)
        {
            // ExceptionObject is typed as object and may not be an Exception, hence the generic
            // fallback.
            HandleUnexpectedException(args.ExceptionObject as Exception ?? new Exception("Error desconocido"));
        }

        #endregion
    }
}
