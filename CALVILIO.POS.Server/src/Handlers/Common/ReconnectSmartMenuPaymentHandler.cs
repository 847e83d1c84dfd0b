/*
 * Forces the SmartMenu orders manager to reconnect, then returns the status rebuilt by
 * GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace. The static Reconnect helper, including
 * its fixed pause, is also used by the delivery and take-away resume handlers and the take-away
 * suspend handler.
 */
namespace CALVILIO.POS.Server.Handlers.Common;
public class ReconnectSmartMenuPaymentHandler : AutoCommitMessageHandler<Bus.Common.Messages.ReconnectSmartMenuPaymentRequest>
{
	private readonly SmartMenu.SmartMenuOrdersManagerStatus status;
	private readonly SmartMenu.ISmartMenuOrdersManager manager;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> settingsStore;
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;

	public ReconnectSmartMenuPaymentHandler(
		Domain.Repositories.IWorkplaceRepository repository,
		Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> settingsStore,
		SmartMenu.SmartMenuOrdersManagerStatus status,
		SmartMenu.ISmartMenuOrdersManager manager,
		Domain.Services.ISmartMenuOrderSuspendService suspendService)
	{
		this.repository = repository;
		this.settingsStore = settingsStore;
		this.status = status;
		this.manager = manager;
		this.suspendService = suspendService;
	}

	#region Implementación Abstracta
	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.ReconnectSmartMenuPaymentRequest request)
	{
		// Reconnect runs before the workplace and settings are read, so the returned status is
		// taken after the reconnect call and its pause.
		Reconnect(manager);

		// Devolvemos el estado para actualizar el cliente.
		var workplace = repository.Get();
		var settings = settingsStore.Load();

		return new Bus.Common.Messages.ReconnectSmartMenuPaymentResponse()
		{
			Status = GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace(workplace, settings, status, suspendService)
		};
	}
	#endregion

	public static void Reconnect(SmartMenu.ISmartMenuOrdersManager smartMenuOrdersManager)
	{
		smartMenuOrdersManager.Reconnect();
		// Blocks the calling thread for 3000 ms after Reconnect returns. Every caller of this
		// helper is delayed by at least three seconds before it continues.
		System.Threading.Thread.Sleep(3000);
	}
}
