/*
 * Stores a new display order for the product groups of one POS group and audits it. It runs the
 * service call and the audit registration inside one transaction that it opens on the current unit
 * of work and commits at the end.
 */
using System.Linq;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
	public class SetProductGroupsDisplayOrderHandler : AbstractMessageHandler<SetProductGroupsDisplayOrderRequest>
	{
		private readonly IDisplayOrderService displayOrderService;
		private readonly IAuditEventDAO auditory;
		private readonly IPosGroupRepository posGroupRepository;
		
		public SetProductGroupsDisplayOrderHandler(IDisplayOrderService displayOrderService, IAuditEventDAO auditory, IPosGroupRepository posGroupRepository)
		{
			this.displayOrderService = displayOrderService;
			this.auditory = auditory;
			this.posGroupRepository = posGroupRepository;
		}

		public override AbstractMessage Handle(SetProductGroupsDisplayOrderRequest message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				// The groups are copied into an array before being passed to the service, which
				// takes the POS group by id and does not load the entity.
				displayOrderService.SetProductGroups(message.PosGroupId, message.Groups.ToArray());

				// The audit details record the groups as they came in the message, with no text
				// argument beyond the fixed message key.
				auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DisplayOrder_ProductGroups, message)
					.Text(Msg.MSG_PRODUCT_GROUPS_DISPLAY_ORDER_STABLISHED)
					.Details(Audit.Details(message.Groups)));

				// Commit is the final step, so the new order and its audit entry are committed
				// together.
				tx.Commit(); 
				
				return new SetProductGroupsDisplayOrderResponse();
			}            
		}
	}
}
