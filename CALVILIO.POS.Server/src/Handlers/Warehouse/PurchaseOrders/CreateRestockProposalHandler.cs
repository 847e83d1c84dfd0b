/*
 * Saves the purchase order sent by the client and then asks the stock service for a restock
 * proposal. The supplier and warehouse for that proposal are taken from the saved order, and the
 * includeAllProducts flag comes from the request. Both steps run inside one session transaction.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class CreateRestockProposalHandler : AbstractMessageHandler<CreateRestockProposalRequest>
    {
        private readonly IStockService stockService;
        private readonly IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> mapper;
        private readonly IPurchaseOrderRepository orderRepository;

        public CreateRestockProposalHandler(IStockService stockService, IMapper<PurchaseOrderForEditionDTO, PurchaseOrder> mapper, IPurchaseOrderRepository orderRepository)
        {
            this.stockService = stockService;
            this.mapper = mapper;
            this.orderRepository = orderRepository;
        }
        
        public override AbstractMessage Handle(CreateRestockProposalRequest message)
        {
            using (UnitOfWork.CurrentSession.BeginTransaction())
            {
                // The edition DTO is mapped into a domain order, and this mapped order provides
                // the supplier and warehouse ids that are used below.
                PurchaseOrder order = mapper.Map(message.Order);
                orderRepository.Save(order);
                // Flushing writes the saved order to the database within this transaction before
                // the stock service builds its proposal.
                UnitOfWork.CurrentSession.Flush();
                // The proposal is driven by the order's supplier and warehouse, not by ids in the
                // request. The result is copied into an array before the transaction is disposed.
                return new CreateRestockProposalResponse{ Proposal = stockService.CreateRestockProposal(order.Supplier.Id, order.Warehouse.Id, message.IncludeAllProducts).ToArray()};
            }
        }
    }
}
