/*
 * Resumes SmartMenu take-away orders. It clears the take-away suspension, reconnects the orders
 * manager, audits the change and returns a refreshed status. The status is built last, so
 * IsTakeAwaySuspended reads the state after ResumeTakeAway. Reconnect adds its fixed three-second
 * pause to every request.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.Common;
public class ResumeTakeAwayCommsHandler : AutoCommitMessageHandler<Bus.Common.Messages.ResumeTakeAwayCommsRequest>
{
	private readonly SmartMenuOrdersManagerStatus status;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<Infrastructure.Configuration.ServerSettings> persister;
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;
	private readonly Services.IAuditEventDAO audit;
	private readonly ISmartMenuOrdersManager manager;

	public ResumeTakeAwayCommsHandler(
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

	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.ResumeTakeAwayCommsRequest request)
	{
		// Resume happens before the reconnect, so the manager reconnects with take-away already
		// marked as resumed.
		suspendService.ResumeTakeAway();
		ReconnectSmartMenuPaymentHandler.Reconnect(manager);

		// Records a SmartMenuOrderComms_Resume event tied to the request. The resumed message is
		// formatted with TakeAway as its order type.
		audit.Register(
				Services.Audit
					.Event(AuditEventType.SmartMenuOrderComms_Resume, request)
					.Text(POS.Common.Localization.Res.Msg.MSG_SMART_MENU_ORDER_COMMS_RESUMED, SmartMenuOrderType.TakeAway)
			);

		// The workplace and server settings are loaded fresh here, after the state change, for the
		// returned status.
		return new Bus.Common.Messages.ResumeTakeAwayCommsResponse()
		{
			Status = GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace(repository.Get(), persister.Load(), status, suspendService)
		};
	}
}
