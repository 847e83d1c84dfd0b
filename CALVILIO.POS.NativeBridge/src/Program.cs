/*
 * Entry point of the bridge process, which either writes TypeScript endpoint definitions or runs
 * the HTTP bridge. In bridge mode it reads the JSON configuration, closes another process with the
 * same name, builds the container, and initialises devices through EnvironmentChecker. It then
 * starts BridgeServer on the configured port and runs a WinForms message loop on a hidden form.
 * StopNativeBridge closes that form after a second from any thread, which ends Application.Run so
 * the server is stopped.
 */
using System;
using System.Diagnostics;
using log4net;
using System.IO;
using Newtonsoft.Json;
using CALVILIO.POS.Infrastructure.System;
using Castle.Windsor;
using CALVILIO.POS.ApplicationCore.Common;
using CALVILIO.POS.Infrastructure.CardProcessor;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Linq;
using System.Net.Http;
using CALVILIO.POS.Infrastructure.System.Impl;
using System.Threading;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Licensing.Impl;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;
using System.Text;
using CALVILIO.POS.NativeBridge.Handlers;
using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
using System.Windows.Forms;

namespace CALVILIO.POS.NativeBridge
{
    static class Program
    {
        /// <summary>
        /// INITIALIZATION_ERROR (-3) is the exit code used when EnvironmentChecker.Initialize
        /// fails.
        /// </summary>
        public enum ErrorCodes
        {
            UNHANDLED_EXCEPTION_ERROR_CODE = -2,
            INITIALIZATION_ERROR = -3
        }

        private static ILog logger;
        private const int CLOSE_DELAY = 1000;
        
        /// <summary>
        /// The main form for Application.Run. Closing it ends the message loop.
        /// </summary>
        private static readonly InvisibleForm THE_FORM = new InvisibleForm();
        private static string ID = "";

        /// <summary>
        /// Never shown. SetVisibleCore creates the window handle on the first show request and
        /// forces it hidden, so BeginInvoke has a handle to post to.
        /// </summary>
        private class InvisibleForm : Form
        {
            // A thread timer handing Close to the UI thread: Mono ticks a WinForms timer only once
            // the main form has loaded, which this never-shown form never does.
            private readonly System.Threading.Timer timer;

            public InvisibleForm()
            {
                // With no due time the timer stays idle until StartClosing arms it. Its callback
                // runs on a thread-pool thread, so Close is posted to the UI thread.
                timer = new System.Threading.Timer(_ => BeginInvoke(new Action(Close)));
            }

            protected override void SetVisibleCore(bool value)
            {
                if (!IsHandleCreated)
                {
                    CreateHandle();
                    value = false;
                }

                base.SetVisibleCore(value);
            }

            public void StartClosing()
            {
                // Fires once after CLOSE_DELAY (1000 ms), and a second call before then restarts
                // the delay.
                timer.Change(CLOSE_DELAY, Timeout.Infinite);
            }
        }


        [STAThread]
        static void Main(string[] args)
        {
            // Registers code-page encodings, which .NET Core does not include by default, so
            // Encoding.GetEncoding can return them.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

            ApplicationConfiguration.Initialize();

            // The fingerprint assembly is loaded explicitly from the application folder before the
            // container is built.
            var assemblyPath = Path.Combine(AppContext.BaseDirectory, "CALVILIO.POS.Fingerprint.UareU.dll");
            System.Runtime.Loader.AssemblyLoadContext.Default.LoadFromAssemblyPath(assemblyPath);

            // ConfigureAndWatch re-reads log4net.config whenever it changes, and the logger is
            // created only after that configuration.
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));
            logger = LogManager.GetLogger(typeof(Program));

            new GlobalExceptionHandler(logger).AttachToUnhandledExceptions();

            // An unknown flag throws here, after the global exception handler is attached.
            var commandLineArgs = new CommandLineArgs(args);
            // --generate-ts-endpoints wins. Bridge mode needs both --config-file and --id;
            // otherwise the usage text is printed.
            if (!string.IsNullOrEmpty(commandLineArgs.EndpointTsFile))
                GenerateTsEndpoints(commandLineArgs);
            else if (!string.IsNullOrEmpty(commandLineArgs.ConfigFile) && !string.IsNullOrEmpty(commandLineArgs.Id))
                StartNativeBridge(commandLineArgs);
            else
            {
                Console.Out.WriteLine("Usage: NativeBridge --generate-ts-endpoints <filePath.ts>\n" +
                                  "Usage: NativeBridge --config-file <configFilePath.json> --id <guid>");
                logger.WarnFormat("------ Bridge ejecutado sin ningún parámetro ------");
            }
                
        }

        private static void GenerateTsEndpoints(CommandLineArgs args)
        {
            var routeTable = new RouteTable();
            // Filled by the same RoutesBuilder.Build that BridgeServer uses, so the TypeScript
            // file matches the served routes.
            RoutesBuilder.Build(routeTable);
            File.WriteAllText(args.EndpointTsFile, TypeScriptBuilder.Build(routeTable));
        }

        private static void StartNativeBridge(CommandLineArgs commandLineArgs)
        {
            ID = commandLineArgs.Id;

            var config = JsonConvert.DeserializeObject<Configuration>(File.ReadAllText(commandLineArgs.ConfigFile));

            // Runs before the server binds the configured port, so a previous instance can release
            // it first.
            KillNativeBridgeIfNeeded(config.NativeBridgePort);

            var systemEnv = new SystemEnvironment();
            logger.WarnFormat("------ Arrancada aplicación '{0}' - 'v{1}' ------", systemEnv.ApplicationName, systemEnv.ApplicationVersion);
            logger.InfoFormat("Arrancando servidor desde el fichero de configuración {0}", commandLineArgs.ConfigFile);

            MachineIdGenerator.BeginBackgroundGeneration();

            // Initialised on the STA main thread before EnvironmentChecker's error reports use
            // UIThreadChecker.
            UIThreadChecker.Initialize(new ControlBasedUIThreadChecker());
            var container = new NativeBridgeContainerConfigurator().SetupContainer();
            
            var environmentChecker = new EnvironmentChecker(container);

            if (!environmentChecker.Initialize(config))
            {
                logger.Error("No se han podido inicializar los dispositivos");
                Environment.Exit((int)ErrorCodes.INITIALIZATION_ERROR);
                return;
            }
            
            var bridgeServer = new BridgeServer(container.Resolve<IHttpHandlerFactory>(), container.Resolve<IHttpServerPermissionConfigurator>());

            bridgeServer.Start(config.NativeBridgePort);

            // Blocks until THE_FORM closes, normally through StopNativeBridge, after which the
            // server is stopped.
            Application.Run(THE_FORM);

            bridgeServer.Stop();
            logger.WarnFormat("------ Bridge Detenido ------");
        }

        public static void StopNativeBridge()
        {
            THE_FORM.StartClosing();
        }

        public static string GetId()
        {
            return ID;
        }

        private static void KillNativeBridgeIfNeeded(int port)
        {
            // Called twice: the second lookup after the close request skips a process that has
            // already exited. SingleOrDefault throws if more than one other process has this name.
            Process GetOtherNativeBridgeProcess() => Process.GetProcessesByName(Process.GetCurrentProcess()
                                                                                   .ProcessName).SingleOrDefault(x => Process.GetCurrentProcess().Id != x.Id);

            logger.InfoFormat("Comprobando otras instancias de NativeBridge");

            if (GetOtherNativeBridgeProcess() != null)
            {
                logger.InfoFormat("Intentando cerrar el proceso NativeBridge");
                CloseOtherNativeBridge(port);
                GetOtherNativeBridgeProcess()?.Kill();
                logger.InfoFormat("Proceso NativeBridge cerrado.");
            }
        }

        private static void CloseOtherNativeBridge(int port)
        {
            try
            {
                using (var httpClient = new HttpClient())
                {
                    // Asks the other instance to shut down through its own HTTP endpoint, and
                    // waits five seconds after a success status. Any failure, such as nothing
                    // listening, is only logged.
                    var response = httpClient.PostAsync($"http://localhost:{port}/environment/close", new StringContent(""));
                    response.Wait();

                    if(response.Result.IsSuccessStatusCode)
                        Thread.Sleep(5000);
                }
            }
            catch(Exception e)
            {
                logger.Warn("No se ha cerrado limpiamente la instancia anterior", e);
            }
        }
    }
}
