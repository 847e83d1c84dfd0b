/*
 * Saves the incoming delivery note the client is editing, then lists the purchase orders still
 * undelivered for that note's supplier and warehouse, mapped to delivery DTOs. Handle opens its
 * own transaction on the current unit-of-work session. Inside it, the note is mapped from the DTO,
 * saved and flushed before the order query runs. The query's supplier and warehouse come from the
 * mapped domain note, not from separate request fields.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteHandler : AbstractMessageHandler<GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteRequest>
    {
        private readonly IIncomingDeliveryNoteRepository noteRepository;
        private readonly IPurchaseOrderRepository orderRepository;
        private readonly IMapper<Bus.Warehouse.DTOs.IncomingDeliveryNoteForEditionDTO , Domain.Warehouse.IncomingDeliveryNote > noteMapper;
        private readonly IMapper<Domain.Warehouse.PurchaseOrder , Bus.Warehouse.DTOs.PurchaseOrderForDeliveryDTO > orderMapper;

        public GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteHandler(IIncomingDeliveryNoteRepository noteRepository, IPurchaseOrderRepository orderRepository, IMapper<Bus.Warehouse.DTOs.IncomingDeliveryNoteForEditionDTO , Domain.Warehouse.IncomingDeliveryNote > noteMapper, IMapper<Domain.Warehouse.PurchaseOrder , Bus.Warehouse.DTOs.PurchaseOrderForDeliveryDTO > orderMapper)
        {
            this.noteRepository = noteRepository;
            this.orderRepository = orderRepository;
            this.noteMapper = noteMapper;
            this.orderMapper = orderMapper;
        }

        public override AbstractMessage Handle(GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteRequest message)
        {
            using (UnitOfWork.CurrentSession.BeginTransaction())
            {
                var incomingDeliveryNote = noteMapper.Map(message.Note);
                noteRepository.Save(incomingDeliveryNote);
                // Flushing sends the pending note writes to the database before the query below
                // runs in the same session.
                UnitOfWork.CurrentSession.Flush();

                // Supplier and warehouse are read from the just-mapped note, so the result follows
                // whatever the client set on the note.
                var orders = orderRepository.FindUndeliveredOrdersBy(incomingDeliveryNote.Supplier, incomingDeliveryNote.Warehouse);
                
                // ToArray inside the using block forces the lazy Select to map every order before
                // the transaction is disposed.
                return new GetUndeliveredPurchaseOrdersByIncomingDeliveryNoteResponse
                {
                    Orders = orders.Select(orderMapper.Map).ToArray(),
                };
            }
        }
    }
}
