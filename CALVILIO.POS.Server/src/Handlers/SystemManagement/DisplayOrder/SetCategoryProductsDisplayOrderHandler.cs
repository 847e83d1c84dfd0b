/*
 * Stores a new display order for the products of one category and audits the change. It opens its
 * own transaction on the current unit of work, loads the category, passes it and the requested
 * product list to the display-order service, registers an audit event listing those products and
 * commits.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DisplayOrder
{
    public class SetCategoryProductsDisplayOrderHandler : AbstractMessageHandler<SetCategoryProductsDisplayOrderRequest>
    {
        private readonly ICategoryRepository categoryRepository;
        private readonly IDisplayOrderService displayOrderService;
        private readonly IAuditEventDAO auditory;

        public SetCategoryProductsDisplayOrderHandler(ICategoryRepository categoryRepository, IDisplayOrderService displayOrderService, IAuditEventDAO auditory)
        {
            this.categoryRepository = categoryRepository;
            this.auditory = auditory;
            this.displayOrderService = displayOrderService;
        }

        public override AbstractMessage Handle(SetCategoryProductsDisplayOrderRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var category = categoryRepository.FindById(message.CategoryId);
                
                // The sorting service receives the loaded entity, not the raw CategoryId from the
                // message.
                displayOrderService.SetProductsOf(category, message.Products);
                
                // The audit entry is written inside the same transaction as the order change, so
                // both are covered by a single commit.
                auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.DisplayOrder_Category, message)
                    .Text(Msg.MSG_PRODUCTS_DISPLAY_ORDER_ESTABLISHED, Audit.String(category))
                    .Details(Audit.Details(message.Products)));
                
                // Commit comes last. An exception from any earlier step leaves the block before
                // this line is reached.
                tx.Commit(); 

                return new SetCategoryProductsDisplayOrderResponse();
            }            
        }
    }
}
