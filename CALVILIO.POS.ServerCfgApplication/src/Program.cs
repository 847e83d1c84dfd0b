/*
 * Starts the configuration tool: registers code-page encodings, applies WinForms defaults, starts
 * log4net logging and background machine-id generation, attaches the global exception handler,
 * then parses the arguments, configures the IoC container with them and runs the command the
 * factory creates for the command name.
 */
using CALVILIO.POS.ApplicationCore.Common;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing.Impl;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.IoC;
using log4net;
using log4net.Config;
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;

namespace CALVILIO.POS.ServerCfgApplication
{
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
#pragma warning disable SYSLIB0001
            // Makes legacy code-page encodings available, which .NET Core does not include by
            // default.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
#pragma warning restore SYSLIB0001
            ApplicationConfiguration.Initialize();

            SystemEnvironment environment = new SystemEnvironment();

            // The relative path is resolved against the current working directory, and log4net
            // reloads the file when it changes.
            XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));
            ILog logger = LogManager.GetLogger(typeof(Program));

            logger.WarnFormat("------ Arrancada aplicación '{0}' - 'v{1}' ------", environment.ApplicationName, environment.ApplicationVersion);

            logger.LogEnvironmentInfo();

            MachineIdGenerator.BeginBackgroundGeneration();

            GlobalExceptionHandler exceptionHandler = new GlobalExceptionHandler(logger);
            exceptionHandler.AttachToUnhandledExceptions();

            // Parsing happens after the handler is attached, so an ArgumentException from a bad
            // argument is raised with the handler already in place.
            CommandLineArgs commandLineArgs = new CommandLineArgs(args);

            ContainerConfigurator configurator = new ContainerConfigurator();
            configurator.ConfigureContainer(commandLineArgs);

            // The factory can only be resolved after ConfigureContainer has run.
            ICommandFactory commandFactory = CALVILIO.Stack.Castle.IoC.Resolve<ICommandFactory>();

            ICommand command = commandFactory.Create(commandLineArgs.CommandName);

            command.Execute(commandLineArgs);

            logger.WarnFormat("------ Terminada aplicación '{0}' - 'v{1}' ------", environment.ApplicationName, environment.ApplicationVersion);
        }
    }
}
