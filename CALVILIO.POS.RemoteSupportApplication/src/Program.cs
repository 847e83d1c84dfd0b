/*
 * Starts the desktop application. It registers code-page encodings, loads the logging
 * configuration and records a start message with environment details. It then begins background
 * machine-id generation, attaches global exception handling and builds the container. Finally it
 * runs the presenter resolved for IRemoteSupportPresenter and logs a termination message.
 */
using CALVILIO.POS.ApplicationCore.Common;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.RemoteSupport;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing.Impl;
using CALVILIO.Stack.Castle;
using log4net.Config;
using System;
using System.IO;
using System.Text;
using MachineIdGenerator = CALVILIO.POS.Licensing.Impl.MachineIdGenerator;

namespace CALVILIO.POS.RemoteSupportApplication
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            ApplicationConfiguration.Initialize();

            var env = new SystemEnvironment();

            // The relative path resolves against the working directory, and the configuration
            // reloads whenever the file changes.
            XmlConfigurator.ConfigureAndWatch(new FileInfo("log4net.config"));
            var logger = log4net.LogManager.GetLogger(typeof(Program));
            logger.WarnFormat(@"------ Arrancada aplicación '{0}' - 'v{1}' ------", env.ApplicationName, env.ApplicationVersion);
            logger.LogEnvironmentInfo();

            // Starting this before container setup lets the generation overlap the remaining
            // startup work.
            MachineIdGenerator.BeginBackgroundGeneration();

            new GlobalExceptionHandler(logger).AttachToUnhandledExceptions();

            // Must precede IoC.Resolve, since IoC is initialized inside Configure.
            new ContainerConfigurator().Configure();

            ((IPresenter<Result>)IoC.Resolve<IRemoteSupportPresenter>()).Run();

            // Reached only once Run has returned.
            logger.WarnFormat(@"------ Terminada aplicación '{0}' - 'v{1}' ------", env.ApplicationName, env.ApplicationVersion);
        }
    }
}
