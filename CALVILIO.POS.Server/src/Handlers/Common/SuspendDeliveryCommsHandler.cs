/*
 * Suspends SmartMenu delivery orders: it marks delivery as suspended through the suspend service,
 * has the orders manager reconnect, records an audit entry for the delivery order type, and
 * answers with the full payment status from the shared status method. The suspension must be set
 * before that status is built, because the delivery state is read back from the same service.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.Common;
public class SuspendDeliveryCommsHandler : AutoCommitMessageHandler<Bus.Common.Messages.SuspendDeliveryCommsRequest>
{
	private readonly SmartMenuOrdersManagerStatus status;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister;
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;
	private readonly Services.IAuditEventDAO audit;
	/// <summary>
	/// Used only to trigger the reconnect after suspending.
	/// </summary>
	private readonly ISmartMenuOrdersManager manager;

	public SuspendDeliveryCommsHandler(
		SmartMenu.SmartMenuOrdersManagerStatus status,
		Domain.Repositories.IWorkplaceRepository repository,
		Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister,
		Domain.Services.ISmartMenuOrderSuspendService suspendService,
		Services.IAuditEventDAO audit,
		ISmartMenuOrdersManager manager
		)
	{
		this.status = status;
		this.repository = repository;
		this.persister = persister;
		this.suspendService = suspendService;
		this.audit = audit;
		this.manager = manager;
	}

	/// <summary>
	/// The suspension is applied before reconnecting so the new link already leaves delivery out;
	/// the audit entry is written after the reconnect wait.
	/// </summary>
	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.SuspendDeliveryCommsRequest request)
	{
		suspendService.SuspendDelivery();
		ReconnectSmartMenuPaymentHandler.Reconnect(manager);

		// Suspension is audited as SettingsChange, unlike resume, which has its own event type.
		audit.Register(
			Services.Audit
				.Event(AuditEventType.SmartMenuOrderComms_Suspend, request)
				.Text(POS.Common.Localization.Res.Msg.MSG_SMART_MENU_ORDER_COMMS_SUSPENDED, SmartMenuOrderType.Delivery)
		);

		// Workplace and settings are read fresh here, so delivery shows Suspended only while it is
		// still enabled in the workplace; a disabled channel reports Disabled.
		return new Bus.Common.Messages.SuspendDeliveryCommsResponse()
		{
			Status = GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace(repository.Get(), persister.Load(), status, suspendService)
		};
	}
}
