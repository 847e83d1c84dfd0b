/*
 * Builds an unsaved copy of a purchase order for the client to edit. It loads the source order,
 * checks that the sender may handle it, maps it to an edition DTO, and then clears the fields that
 * tie the copy to the source. Nothing is written to the repository here; the copy exists only as
 * the DTO in the response.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class DuplicatePurchaseOrderHandler : AbstractMessageHandler<DuplicatePurchaseOrderRequest>
    {
        private readonly IPurchaseOrderRepository repository;
        private readonly IPurchaseOrderForEditionMapper mapper;
        private readonly IWarehouseDocumentService service;

        public DuplicatePurchaseOrderHandler(IPurchaseOrderRepository repository, IPurchaseOrderForEditionMapper mapper, IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        public override AbstractMessage Handle(DuplicatePurchaseOrderRequest message)
        {
            DuplicatePurchaseOrderResponse response;
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var order = repository.GetForReadOnly(message.Id);

                // The check uses the request's id, and it runs after loading but before any data
                // leaves the handler.
                service.AssertUserCanHandlePurchaseOrder(message.Sender.UserId.Value, message.Id);

                var data = mapper.Map(order, message.Sender.UserId.Value);
                // Zero ids on the order and on each line mean the DTO no longer carries the source
                // order's identities.
                data.Id = 0;
                // The supplier document number is replaced with the result of GetCopyOfText, so
                // the copy does not simply repeat the source's number.
                data.SupplierDocumentNumber = data.SupplierDocumentNumber.GetCopyOfText();
                data.Lines.Each(x =>
                {
                    x.Id = 0;
                    // Delivered quantities are reset so that the copy starts with nothing
                    // received.
                    x.DeliveredQuantityInPurchaseUnits = 0;
                });
                // An empty serial number DTO replaces the source's number. The copy's own serial
                // number is not assigned here.
                data.SerialNumber = new Bus.Sales.Tickets.DTOs.SerialNumberDTO();
                // The copy always starts as a draft, whatever the source order's status was.
                data.Status = PurchaseOrderStatus.Draft;
                transaction.Commit();

                response = new DuplicatePurchaseOrderResponse {Data = data};
            }
            return response;
        }
    }
}
