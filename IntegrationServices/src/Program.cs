/*
 * Sets up logging, parses the arguments, builds the context and runs the command that matches the
 * parsed type, then ends the process with that command's exit code. The ExitCode values are what
 * callers of the tool see: zero means success, and each failure kind has its own negative value.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace IntegrationServices
{
    public enum ExitCode
    {
        OK = 0,
        INVALID_COMMAND_LINE_ARGUMENTS = -1,
        EXPORT_ERROR = -2,
        IMPORT_ERROR = -3,
        VALIDATE_ERROR = -4,
        EXPORT_MASTER_ERROR = -5
    };

    class Program
    {
        private static ILog logger;

        static void Main(string[] args)
        {
            // The relative path is resolved against the current working directory; logging must be
            // set up first because ExitWithCode writes to the logger.
            XmlConfigurator.Configure(new FileInfo("log4net.config"));
            logger = LogManager.GetLogger(typeof(Program));

            var systemEnvironment = new SystemEnvironment();

            logger.WarnFormat("------ Arrancado AgoraIntegrationServices v{0}------", systemEnvironment.ApplicationVersion);
            logger.WarnFormat("Línea de comandos: {0}", string.Join(" ", args));

            CommandLineOptions options;
            if (!CommandLineOptions.TryParse(args, out options))
            {
                Console.Out.WriteLine("Parámetros de línea de comandos incorrectos.");
                CommandLineOptions.ShowUsage();
                // ExitWithCode ends the process, so execution never reaches the context setup with
                // unparsed options.
                ExitWithCode(ExitCode.INVALID_COMMAND_LINE_ARGUMENTS);
            }

            var context = new Context(options, new Reporter(LogManager.GetLogger(typeof(Program))));
            var commandFactory = new CommandFactory();
            var result = commandFactory.CreateFor(options.Type).Execute(context);

            ExitWithCode(result);
        }

        private static void ExitWithCode(ExitCode exitCode)
        {
            logger.WarnFormat("Finalizada ejecución con código de salida {0} ({1})", exitCode, (int)exitCode);
            Environment.Exit((int)exitCode);
        }
    }
}
