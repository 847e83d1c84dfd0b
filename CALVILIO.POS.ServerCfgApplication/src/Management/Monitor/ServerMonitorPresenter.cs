using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.ApplicationCore.PrepareLogFiles;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.RemoteSupport;
using CALVILIO.POS.ApplicationCore.ShowHelp;
using CALVILIO.POS.ApplicationCore.Wizard;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.ServerCfgApplication.Management.Centralization;
using CALVILIO.POS.ServerCfgApplication.Management.License;
using CALVILIO.POS.ServerCfgApplication.Management.Modules;
using CALVILIO.POS.ServerCfgApplication.Management.Server;
using CALVILIO.POS.ServerCfgApplication.Management.Service;
using CALVILIO.POS.ServerCfgApplication.Management.ShowAbout;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.Windows.Forms;
using log4net;

namespace CALVILIO.POS.ServerCfgApplication.Management.Monitor
{
	/// <summary>
	/// Entry presenter of the monitor window; sub-dialogs are resolved on demand so each action
	/// gets its own presenter instance from the locator.
	/// </summary>
	public class ServerMonitorPresenter : Presenter, IServerMonitorPresenter, IPresenter<Result>
	{
		private readonly IServerMonitorService monitorService;
		private readonly IServerMonitorView view;
		private readonly IServiceLocator serviceLocator;
		private readonly ILog log;
		private readonly IServerFunctionalityEnabler enabler;
		private readonly IObjectPersister<ServerSettings> settingsStore;
		private ServerMonitorModel lastStatus;

		public ServerMonitorPresenter(
			IServerMonitorView view,
			IServerMonitorService monitorService,
			ILog log,
			IServerFunctionalityEnabler enabler,
			IServiceLocator serviceLocator,
			IObjectPersister<ServerSettings> settingsStore)
		{
			this.view = view;
			this.serviceLocator = serviceLocator;
			this.settingsStore = settingsStore;
			this.enabler = enabler;
			this.log = log;
			this.monitorService = monitorService;
		}

		/// <summary>
		/// Verifica si el proceso de monitorización ya está corriendo y si es el caso intentamos restaurar la
		/// ventana en 1er plano.
		/// </summary>
		/// <returns><c>true</c> si se detecta que está en ejecución. <c>false</c> en caso contrario.</returns>
		public virtual bool TryRestoreExistingInstance()
		{
			// Looks up an existing window by its localized monitor title, so the title must stay
			// the same text the view shows.
			return Win32Window.BringToFrontAndRestore(null, Localize.Text(Res.Cfg.SERVER_MONITOR));
		}

		public override void Execute()
		{
			// On client-only machines the monitor completes without ever showing a view.
			if (!enabler.IsServerFunctionalityEnabled())
			{
				log.Warn("Los componentes de servidor están deshabilitados en este equipo porque sólo se utiliza como equipo cliente.");
				SetCompleted();
				return;
			}

			// A second launch only raises the running window and ends; no view is attached or run
			// here.
			if (TryRestoreExistingInstance())
			{
				SetCompleted();
				return;
			}

			// Installation type must reach the view before it is attached and bound, since binding
			// and running follow.
			view.SetInstallationType(settingsStore.Load().InstallationType);
			view.AttachPresenter(this);

			// First status is bound before Run so the window opens with current state rather than
			// blank.
			UpdateState();
			view.Run();
		}

		public void ConfigureServer()
		{
			var result = serviceLocator.Resolve<IConfigureServerPresenter>().Run();
			RestartServiceIfNeeded(result);
		}

		public void CreateOrProgamBackup()
		{
			var result = serviceLocator.Resolve<ICreateBackupPresenter>().Run();
			RestartServiceIfNeeded(result);
		}

		public void RestoreBackup()
		{
			var result = serviceLocator.Resolve<IRestoreBackupPresenter>().Run();
			RestartServiceIfNeeded(result);
		}

		/// <summary>
		/// Failed or cancelled dialogs never trigger a restart; only an explicit RestartService
		/// result does.
		/// </summary>
		private void RestartServiceIfNeeded(Result<NextAction> result)
		{
			if (result.IsFailure)
			{
				return;
			}

			if (result.Value == NextAction.RestartService)
			{
				RestartService();
			}
		}

		public virtual void UpdateState()
		{
			var status = monitorService.GetStatus();

			// Logs only on the first poll or when running state flips, so repeated polls with the
			// same state stay quiet.
			if (lastStatus == null || lastStatus.ServerIsRunning != status.ServerIsRunning)
			{
				log.WarnFormat("El servidor ha pasado a estar {0}", status.ServerIsRunning ? "EN EJECUCIÓN" : "DETENIDO");
			}

			view.BindTo(status);
			// Stored after binding so the next call compares against what the view last showed.
			lastStatus = status;
		}

		/// <summary>
		/// Reinicia servicio de servidor.
		/// </summary>
		public void RestartService()
		{
			serviceLocator.Resolve<IRestartServicePresenter>().Run();
			// Refreshes immediately so the window reflects the service state after the restart
			// dialog closes.
			UpdateState();
		}

		/// <summary>
		/// Configura el origen de datos de BBDD.
		/// </summary>
		public void ConfigureData()
		{
			serviceLocator.Resolve<IWizardPresenter>().Run(WizardPresenterMode.DatasourceOnly);
		}

		/// <summary>
		/// Muestra la ventana "Acerca de".
		/// </summary>
		public void ShowAbout()
		{
			serviceLocator.Resolve<IShowAboutPresenter>().Run();
		}

		/// <summary>
		/// Lanza solicitud de ayuda a sistema.
		/// </summary>
		public void ShowHelp()
		{
			serviceLocator.Resolve<IShowHelpPresenter>().Run();
		}

		/// <summary>
		/// Lanza la activación de la licencia de la aplicación.
		/// </summary>
		public void ActivateApplicationLicense()
		{
			var result = serviceLocator.Resolve<IActivateLicensePresenter>().Run();
			RestartServiceIfNeeded(result);
		}

		/// <summary>
		/// Lanza presenter que ejecuta aplicación de soporte remoto.
		/// </summary>
		public void LaunchRemoteSupport()
		{
			serviceLocator.Resolve<IRemoteSupportPresenter>().Run();
		}

		/// <summary>
		/// Muestra form para activar módulos.
		/// </summary>
		public void ActivateModules()
		{
			var result = serviceLocator.Resolve<IActivateModulesPresenter>().Run();
			RestartServiceIfNeeded(result);
		}

		/// <summary>
		/// Prepara los archivos de log.
		/// </summary>
		public void PrepareLogFiles()
		{
			serviceLocator.Resolve<IPrepareLogFilesPresenter>().Run();
		}

		public void ConfigureHub()
		{
			var result = serviceLocator.Resolve<IConfigureCentralizationSettingsPresenter>().Run();
			RestartServiceIfNeeded(result);
		}
	}
}
