/*
 * Opens a transaction on the current unit of work, loads the family by id and has the display
 * order service apply the requested product order to it. It then registers an audit event that
 * names the family and lists the products. The handler commits the transaction itself, so the new
 * order and its audit entry are stored together.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Server.Handlers.Common;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
	/// <summary>
	/// Stores a new display order for a family's products and audits it within one transaction.
	/// </summary>
	public class SetFamilyProductsDisplayOrderHandler : AbstractMessageHandler<SetFamilyProductsDisplayOrderRequest>
	{
		private readonly IFamilyRepository familyRepository;
		private readonly IDisplayOrderService displayOrderService;
		private readonly IAuditEventDAO auditory;

		public SetFamilyProductsDisplayOrderHandler(IFamilyRepository familyRepository, IDisplayOrderService displayOrderService, IAuditEventDAO auditory)
		{
			this.familyRepository = familyRepository;
			this.auditory = auditory;
			this.displayOrderService = displayOrderService;
		}

		public override AbstractMessage Handle(SetFamilyProductsDisplayOrderRequest message)
		{
			// The using block disposes the transaction on every exit path, including the return
			// inside it.
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var family = familyRepository.FindById(message.FamilyId);
				
				// Order change and audit entry commit together; an exception before Commit leaves
				// neither.
				displayOrderService.SetProductsOf(family, message.Products);

				// The audit details record the product list as sent in the message, not as read
				// back after the service applied it.
				auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DisplayOrder_Family, message)
					.Text(Msg.MSG_PRODUCTS_DISPLAY_ORDER_ESTABLISHED, Audit.String(family))
					.Details(Audit.Details(message.Products)));

				tx.Commit(); 
				
				// This is reached only after Commit returns without throwing, so the caller gets a
				// response only once the change is committed.
				return new SetFamilyProductsDisplayOrderResponse();
			}            
		}
	}
}
