/*
 * Builds the editing form data for a new, empty purchase invoice without storing anything. A fresh
 * PurchaseInvoice is mapped to the edition DTO for the sender inside a transaction, and the
 * transaction is then rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class CreatePurchaseInvoiceHandler : AbstractMessageHandler<CreatePurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper;

        public CreatePurchaseInvoiceHandler(IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreatePurchaseInvoiceRequest message)
        {
            using(var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The new PurchaseInvoice is never saved. It only exists so the mapper can produce
                // defaults for the sender's user id.
                PurchaseInvoiceForEditionDTO data = mapper.Map(new PurchaseInvoice(), message.Sender.UserId.Value);
                // The rollback discards any database work the mapping may have done. The DTO is
                // already in memory, so it survives and is returned.
                transaction.Rollback();

                return new CreatePurchaseInvoiceResponse()
                {
                    Data = data
                };
            }
        }
    }
}
