/*
 * Suspends SmartMenu take-away orders. It marks take-away as suspended, reconnects the orders
 * manager, audits the suspension and returns a refreshed status. The status is built last, so
 * TakeAwayStatus reads the state after SuspendTakeAway and reports Suspended only if take-away is
 * enabled in the workplace. Reconnect adds its three-second pause to each request.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.Common;
public class SuspendTakeAwayCommsHandler : AutoCommitMessageHandler<Bus.Common.Messages.SuspendTakeAwayCommsRequest>
{
	private readonly SmartMenuOrdersManagerStatus status;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister;
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;
	private readonly Services.IAuditEventDAO audit;
	private readonly ISmartMenuOrdersManager manager;

	public SuspendTakeAwayCommsHandler(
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

	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.SuspendTakeAwayCommsRequest request)
	{
		// Suspension is set before the reconnect, so the manager reconnects with take-away already
		// marked as suspended.
		suspendService.SuspendTakeAway();
		ReconnectSmartMenuPaymentHandler.Reconnect(manager);

		// Records a SmartMenuOrderComms_Suspend event tied to the request. The suspended message
		// is formatted with TakeAway as its order type.
		audit.Register(
				Services.Audit
					.Event(AuditEventType.SmartMenuOrderComms_Suspend, request)
					.Text(POS.Common.Localization.Res.Msg.MSG_SMART_MENU_ORDER_COMMS_SUSPENDED, SmartMenuOrderType.TakeAway)
			);

		// Workplace and settings are loaded here, after the suspension and reconnect, for the
		// returned status.
		return new Bus.Common.Messages.SuspendTakeAwayCommsResponse()
		{
			Status = GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace(repository.Get(), persister.Load(), status, suspendService)
		};
	}
}
