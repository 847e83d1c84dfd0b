using System;
using System.Threading;
using System.Threading.Tasks;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System;
using Microsoft.Extensions.Hosting;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Licensing.Impl;
using log4net;

namespace CALVILIO.POS.Server
{
	/// <summary>
	/// Hosted service que arranca el servidor de Nanopos dentro del host
	/// .NET (Windows Service / consola): comprobación de admin, lanzada del
	/// ApplicationController, watcher de salida por consola y cierre
	/// ordenado.
	/// </summary>
	public sealed class ServerHostedService : BackgroundService
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ServerHostedService));

		private readonly CommandLineArgs cmdArgs;
		private readonly ISystemEnvironment env;
		private readonly ServerFunctionalityEnabler enabler;
		private readonly ApplicationController controller;
		private readonly IHostApplicationLifetime lifetime;

		public ServerHostedService(
			CommandLineArgs cmdArgs,
			ISystemEnvironment env,
			ServerFunctionalityEnabler enabler,
			ApplicationController controller,
			IHostApplicationLifetime lifetime)
		{
			this.cmdArgs = cmdArgs;
			this.env = env;
			this.enabler = enabler;
			this.controller = controller;
			this.lifetime = lifetime;
		}

		/// <summary>
		/// Debug mode skips the administrator check.
		/// </summary>
		private bool IsCurrentUserInAdminRole => env.IsCurrentUserInAdminRole || cmdArgs.IsDebug;

		/// <summary>
		/// Debug mode also skips the functionality check.
		/// </summary>
		private bool IsServerFunctionalityEnabled => enabler.IsServerFunctionalityEnabled() || cmdArgs.IsDebug;

		protected override async Task ExecuteAsync(CancellationToken token)
		{
			log.WarnFormat("------ Arrancada aplicación '{0}' - 'v{1}' ------", env.ApplicationName, env.ApplicationVersion);

			// Starts before the checks below, so generation is already running even when the
			// service stops early.
			MachineIdGenerator.BeginBackgroundGeneration();

			if (!IsCurrentUserInAdminRole)
			{
				log.Warn("Se requiere ejecutar como Administrador. Deteniendo.");
				// Returning ends ExecuteAsync but does not stop the host. The process keeps
				// running with no server started.
				return;
			}

			if (!IsServerFunctionalityEnabled)
			{
				log.Warn("Funcionalidad de servidor deshabilitada. Deteniendo.");
				return;
			}

			// Se lanza Start fuera del scope del hosted service.
			_ = Task.Run(() => controller.Start(), CancellationToken.None);

			// Watcher de salida por consola (sólo en modo debug).
			StartConsoleExitWatcher();

			try
			{
				// Waits until the host signals stop. The finally block then stops the controller,
				// even though Start may still be running on its own task.
				await Task.Delay(Timeout.Infinite, token);
			}
			catch (OperationCanceledException ocex)
			{
				// Cancelación esperada al parar el host (Ctrl+C / StopAsync).
				log.Debug("Cancelación para parar el servicio recibida.", ocex);
			}
			finally
			{
				controller.Stop("Servidor detenido correctamente.");
				log.WarnFormat("------ Terminada aplicación '{0}' - 'v{1}' ------", env.ApplicationName, env.ApplicationVersion);
			}
		}

		private void StartConsoleExitWatcher()
		{
			if (!cmdArgs.IsDebug)
			{
				return;
			}

			// Pressing Enter requests a normal host shutdown, which cancels the token above.
			_ = Task.Run(() =>
			{
				log.Info("Servidor iniciado. Presione ENTER para salir.");
				Console.ReadLine();
				lifetime.StopApplication();
			}, CancellationToken.None);
		}
	}
}
