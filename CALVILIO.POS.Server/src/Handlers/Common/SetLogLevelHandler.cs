/*
 * Updates three log levels in the persisted log settings: root, integration services and
 * interceptor. It does a load-modify-save, so every other field of the stored settings keeps its
 * current value. The response carries no data.
 */
using CALVILIO.POS.Infrastructure.Configuration;

namespace CALVILIO.POS.Server.Handlers.Common;

/// <summary>
/// Handler para actualizar la configuración de log4net.
/// </summary>
public class SetLogLevelHandler : AutoCommitMessageHandler<Bus.Common.Messages.SetLogLevelRequest>
{
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.LogSettings> logSettingsStore;

	public SetLogLevelHandler(Infrastructure.System.IObjectPersister<Infrastructure.Configuration.LogSettings> logSettingsStore)
	{
		this.logSettingsStore = logSettingsStore;
	}

	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.SetLogLevelRequest request)
	{
		// Loading first keeps the fields this request does not set. Saving a new LogSettings
		// instead would drop them.
		var settings = logSettingsStore.Load();
		settings.RootLevel = request.RootLevel;
		settings.IntegrationServicesLevel = request.IntegrationServicesLevel;
		settings.InterceptorLevel = request.InterceptorLevel;
		// Nothing reaches the store until this Save, after all three levels are assigned.
		logSettingsStore.Save(settings);
		return new Bus.Common.Messages.SetLogLevelResponse();
	}
}
