using System;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Services.Impl;
using log4net;
using IEnvironmentChecker = CALVILIO.POS.Server.Services.IEnvironmentChecker;

namespace CALVILIO.POS.Server
{
	/// <summary>
	/// Starts the server: checks the environment (which also builds the container), starts the
	/// HTTP hosts, checks that the bus answers and starts the background services. The run state
	/// and the last progress message go to the state files that the configuration programs read.
	/// </summary>
	public class ApplicationController
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(ApplicationController));

		private readonly IEnvironmentChecker environmentChecker;
		private readonly IServerState serverState;
		private readonly object sync = new object();

		private IServerHost[] hosts = new IServerHost[0];
		private IBackgroundServiceManager backgroundServices;
		private bool stopped;

		public ApplicationController(IEnvironmentChecker environmentChecker)
		{
			this.environmentChecker = environmentChecker;
			this.serverState = new ServerState(new FileSystem());
		}

		public void Start()
		{
			try
			{
				serverState.Starting();

				// Builds the container too (IoC.Initialize), so nothing is resolved before it.
				environmentChecker.CheckInitialEnvironment(Report);

				lock (sync)
				{
					if (stopped) return;
					hosts = IoC.Container.ResolveAll<IServerHost>();
				}

				foreach (var host in hosts)
				{
					host.Start();
				}

				environmentChecker.CheckBusConnectivity();

				lock (sync)
				{
					if (stopped) return;
					backgroundServices = IoC.Resolve<IBackgroundServiceManager>();
				}

				backgroundServices.Start(Report);

				Report(Localize.Text(Res.Msg.MSG_SERVER_STATE_SERVER_OK));
				serverState.Started();
			}
			catch (Exception ex)
			{
				log.Fatal("El servidor no ha podido arrancar.", ex);
				Stop(Localize.Text(Res.Msg.MSG_SERVER_STATE_SERVER_ERROR, ex.Message));
			}
		}

		/// <summary>
		/// Stops what Start started, in reverse order, and leaves the message as the server's last
		/// word. A second call does nothing.
		/// </summary>
		public void Stop(string message)
		{
			lock (sync)
			{
				if (stopped) return;
				stopped = true;
			}

			try
			{
				backgroundServices?.Stop();

				foreach (var host in hosts)
				{
					host.Stop();
				}
			}
			catch (Exception ex)
			{
				log.Error("Error al detener el servidor.", ex);
			}
			finally
			{
				log.Info(message);
				serverState.SetMessage(message);
				serverState.Stopped();
			}
		}

		private void Report(string message)
		{
			log.Info(message);
			serverState.SetMessage(message);
		}
	}
}
