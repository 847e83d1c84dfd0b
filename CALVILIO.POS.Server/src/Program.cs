/*
 * Starts the server process. Main registers code-page encodings, loads three assemblies from the
 * base directory, and configures log4net from the file beside the entry assembly, adding a console
 * appender in debug mode. It then builds a generic host that uses Windsor as its service provider,
 * can run as a Windows service and exposes ServerHostedService as a hosted service. Bootstrap
 * components are registered under names so the factory can pick them out, and Microsoft logging
 * providers are cleared. An unhandled-exception handler that reports to telemetry is installed
 * before the host runs until stopped.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading.Tasks;
using Castle.MicroKernel.Registration;
using Castle.Windsor;
using Castle.Windsor.MsDependencyInjection;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.POS.Licensing.Impl;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using CALVILIO.Common.System.Impl;

namespace CALVILIO.POS.Server
{
	public static class Program
	{
		/// <summary>
		/// Adds debug console output to the root logger, alongside whatever log4net.config set up;
		/// all levels share one timestamp, level and message layout.
		/// </summary>
		private static void AddLog4NetDebugConfiguration(bool verbose)
		{
			var layout = new PatternLayout("%date{HH:mm:ss,fff} : %-5level : %message%newline");
			layout.ActivateOptions();

			var consoleAppender = new ColoredConsoleAppender
			{
				Layout = layout,
			};

			// A null background keeps the console's own background for that level.
			consoleAppender.AddMapping(log4net.Core.Level.Debug, null, ColoredConsoleAppender.Colors.Green);

			consoleAppender.AddMapping(log4net.Core.Level.Info, null, ColoredConsoleAppender.Colors.White);

			consoleAppender.AddMapping(log4net.Core.Level.Warn, null,
				ColoredConsoleAppender.Colors.Yellow | ColoredConsoleAppender.Colors.HighIntensity);

			consoleAppender.AddMapping(log4net.Core.Level.Error, null,
				ColoredConsoleAppender.Colors.Red | ColoredConsoleAppender.Colors.HighIntensity);

			// Fatal is the only level with a background: bright white text on bright red.
			consoleAppender.AddMapping(log4net.Core.Level.Fatal,
				ColoredConsoleAppender.Colors.Red | ColoredConsoleAppender.Colors.HighIntensity,
				ColoredConsoleAppender.Colors.White | ColoredConsoleAppender.Colors.HighIntensity);

			// log4net requires ActivateOptions after the mappings are set, otherwise the colours
			// are not applied.
			// The coloured appender calls the Windows console API; other systems get the plain one.
			var appender = Environment.OSVersion.Platform == PlatformID.Win32NT ? consoleAppender : (AppenderSkeleton)new ConsoleAppender { Layout = layout };
			appender.ActivateOptions();

			((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root.AddAppender(appender);

			// Without verbose, the root level stays as log4net.config set it, so Debug lines may
			// still be filtered out even with this appender attached.
			if (verbose)
			{
				((log4net.Repository.Hierarchy.Hierarchy)LogManager.GetRepository()).Root.Level = log4net.Core.Level.Debug;
			}
		}

		private static void AddMapping(this ColoredConsoleAppender appender, log4net.Core.Level level,
			ColoredConsoleAppender.Colors? backColor, ColoredConsoleAppender.Colors foreColor)
		{
			var levelColors = new ColoredConsoleAppender.LevelColors()
			{
				Level = level,
				ForeColor = foreColor,
			};

			if (backColor.HasValue)
			{
				levelColors.BackColor = backColor.Value;
			}

			appender.AddMapping(levelColors);
		}

		public static async Task Main(string[] args)
		{
		    // .NET Core ships only a few encodings; this makes the Windows code pages available to
		    // Encoding.GetEncoding for the rest of the process.
		    System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

			// Loaded explicitly into the default context; a missing file throws here, and Main
			// ends before any logging is configured.
			AssemblyLoadContext.Default.LoadFromAssemblyPath(System.IO.Path.Combine(AppContext.BaseDirectory, "CALVILIO.POS.Persistence.dll"));
			AssemblyLoadContext.Default.LoadFromAssemblyPath(System.IO.Path.Combine(AppContext.BaseDirectory, "CALVILIO.POS.DistributorDataImporter.dll"));
			AssemblyLoadContext.Default.LoadFromAssemblyPath(System.IO.Path.Combine(AppContext.BaseDirectory, "ServerCfg.dll"));

			var entryAssembly = Assembly.GetEntryAssembly();
			var cmdArgs = new CommandLineArgs(args);

			var executingDir = System.IO.Path.GetDirectoryName(entryAssembly.Location);
			// ConfigureAndWatch reloads log4net.config when the file changes while the server is
			// running.
			XmlConfigurator.ConfigureAndWatch(new FileInfo(System.IO.Path.Combine(executingDir, "log4net.config")));

			if (cmdArgs.IsDebug)
			{
				AddLog4NetDebugConfiguration(cmdArgs.ShowVerbose);
			}

			// Resolves the bootstrap components by name, so the hosted service gets those exact
			// registrations rather than the default for each service type;
			// IHostApplicationLifetime comes from the host's services through the Windsor provider
			// factory.
			ServerHostedService ServerHostedServiceFactory(Castle.MicroKernel.IKernel kernel)
			{
				return new ServerHostedService(
					cmdArgs,
					kernel.Resolve<ISystemEnvironment>("bootstrap-env"),
					kernel.Resolve<ServerFunctionalityEnabler>("bootstrap-server-enabler"),
					kernel.Resolve<ApplicationController>("bootstrap-controller"),
					kernel.Resolve<IHostApplicationLifetime>()
				);
			}

            // ServerHostedService is a singleton built by the factory above on first resolve,
            // while the bootstrap components it needs are transient, so each resolve creates new
            // ones. The ApplicationController factory captures cmdArgs and this container for
            // EnvironmentChecker.
            var host = Host.CreateDefaultBuilder(args)
				.UseWindowsService(o => o.ServiceName = "Ágora")
				.UseServiceProviderFactory(new WindsorServiceProviderFactory())
				.ConfigureContainer<IWindsorContainer>(container =>
				{
					// Bootstrap del servicio: se registran componentes propios (controller,
					// enabler de server functionality) APARTE de lo que hace
					// ContainerConfigurator.RegisterComponents dentro de IoC.Initialize, que
					// registra las industrias / infra de Nanopos. Mantenemos esta separación:
					// ContainerConfigurator no debe saber de ApplicationController ni de
					// ServerFunctionalityEnabler.
					container.Register(
						Component.For<CommandLineArgs>().Instance(cmdArgs).LifestyleSingleton(),
						Component.For<CALVILIO.Common.System.IFileSystem>().ImplementedBy<FileSystem>().Named("bootstrap-filesystem").LifestyleTransient(),
						Component.For<ISystemEnvironment>().ImplementedBy<SystemEnvironment>().Named("bootstrap-env").LifestyleTransient(),
						Component.For<ServerFunctionalityEnabler>()
							.UsingFactoryMethod(kernel => new ServerFunctionalityEnabler(
								kernel.Resolve<ISystemEnvironment>("bootstrap-env"),
								kernel.Resolve<CALVILIO.Common.System.IFileSystem>("bootstrap-filesystem"),
								LogManager.GetLogger(typeof(ServerFunctionalityEnabler))))
							.Named("bootstrap-server-enabler")
							.LifestyleTransient(),
						Component.For<ApplicationController>()
							.UsingFactoryMethod(() => new ApplicationController(
								new CALVILIO.POS.Server.Services.Impl.EnvironmentChecker(cmdArgs, container)))
							.Named("bootstrap-controller")
							.LifestyleTransient(),
						Component.For<ServerHostedService>().UsingFactoryMethod(ServerHostedServiceFactory).LifestyleSingleton()
					);
				})
				.ConfigureServices(services =>
				{
					// El Castle container resuelve al ServerHostedService como IHostedService,
					// de manera que Host.RunAsync lo arranca en ExecuteAsync.
					services.AddSingleton<IHostedService>(sp => sp.GetRequiredService<IWindsorContainer>().Resolve<ServerHostedService>());
				})
				.ConfigureLogging(logging =>
				{
					// log4net sigue siendo el sistema de logging del servidor
					logging.ClearProviders();
				})
				.Build();

			// The handler is installed after Build, so failures while the host is being built are
			// not reported through it.
			try
			{
				SetupUnhandledExceptionHandler();
				await host.RunAsync();
			}
			finally
			{
				// Disposes the host even when RunAsync throws.
				host?.Dispose();
			}
		}

		private static void SetupUnhandledExceptionHandler()
		{
			var logger = LogManager.GetLogger(typeof(Program));

			AppDomain.CurrentDomain.UnhandledException += (sender, e) =>
			{
				// ExceptionObject need not be an Exception, so a generic one with a localized
				// unknown-error message stands in.
				var ex = e.ExceptionObject as Exception ?? new Exception(Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_UNKNOWN_ERROR));
				
				try
                {
					// Throws if IoC was never initialized or has no telemetry registered; any
					// failure to report is caught and only logged, so the handler itself does not
					// throw.
					IoC.Resolve<ITelemetry>().UnhandledException(ex);
                }
                catch(Exception exception)
                {
					logger.Error("No se ha podido notificar del evento de excepción inesperada", exception);
				}
			};
		}
	}
}
