/*
 * Applies per-sale-center table order suspension states sent by the client. Request statuses are
 * mapped into domain TableOrderSaleCenterStatus values, passed to the suspend service and audited
 * with their details. The handler then returns a refreshed status whose TableOrderSaleCenterStatus
 * reflects the change. Unlike the take-away and delivery handlers it does not reconnect the orders
 * manager. The Suspend event type and suspended message are recorded whatever the IsEnabled values
 * are.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Server.SmartMenu;

namespace CALVILIO.POS.Server.Handlers.Common;
public class SuspendOrResumeTableOrderCommsHandler : AutoCommitMessageHandler<Bus.Common.Messages.SuspendOrResumeTableOrderRequest>
{
	private readonly Domain.Services.ISmartMenuOrderSuspendService suspendService;
	private readonly Services.IAuditEventDAO audit;
	private readonly SmartMenuOrdersManagerStatus status;
	private readonly Domain.Repositories.IWorkplaceRepository repository;
	private readonly Infrastructure.System.IObjectPersister<ServerSettings> persister;

	public SuspendOrResumeTableOrderCommsHandler(Domain.Services.ISmartMenuOrderSuspendService suspendService, Services.IAuditEventDAO audit, SmartMenuOrdersManagerStatus status, Domain.Repositories.IWorkplaceRepository repository, Infrastructure.System.IObjectPersister<ServerSettings> persister)
	{
		this.suspendService = suspendService;
		this.audit = audit;
		this.status = status;
		this.repository = repository;
		this.persister = persister;
	}

	protected override Bus.Common.Messages.AbstractMessage Process(Bus.Common.Messages.SuspendOrResumeTableOrderRequest request)
	{
		// Trim needs a non-null Message; a null one throws before the suspend service is called.
		// ToArray materializes the mapping once, so the service and the audit details receive the
		// same array.
		var statuses = request.Statuses
			.Select(x => new Domain.Restaurant.TableOrderSaleCenterStatus(x.SaleCenterId, x.SaleCenterName, x.IsEnabled, x.Message.Trim()))
			.ToArray();
		suspendService.SuspendOrResumeTableOrder(statuses);

		// Details serializes the exact statuses that were applied, including the trimmed messages,
		// alongside the Table order type.
		audit.Register(Services.Audit
				.Event(AuditEventType.SmartMenuOrderComms_Suspend, request)
				.Text(POS.Common.Localization.Res.Msg.MSG_SMART_MENU_ORDER_COMMS_SUSPENDED, SmartMenuOrderType.Table)
				.Details(Services.Audit.Details(statuses)));

		return new Bus.Common.Messages.SuspendOrResumeTableOrderResponse()
		{
			Status = GetSmartMenuPaymentStatusHandler.GetStatusFromWorkplace(repository.Get(), persister.Load(), status, suspendService)
		};
	}
}
