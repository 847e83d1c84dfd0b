/*
 * Returns an existing purchase invoice as edit-form data without changing it. The invoice is
 * loaded, the user's rights are checked, and the result is mapped for the sender inside a
 * transaction that is always rolled back.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class EditPurchaseInvoiceHandler : AbstractMessageHandler<EditPurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IWarehouseDocumentService service;
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper;

        public EditPurchaseInvoiceHandler(IPurchaseInvoiceRepository repository
                                        , IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper
                                        , IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        public override AbstractMessage Handle(EditPurchaseInvoiceRequest message)
        {
            using(var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var invoice = repository.FindById(message.Id);

                // As in the delete handler, the repository lookup happens before the permission
                // check.
                service.AssertUserCanHandlePurchaseInvoice(message.Sender.UserId.Value, message.Id);
                var response = new EditPurchaseInvoiceResponse()
                {
                    Data = mapper.Map(invoice, message.Sender.UserId.Value)
                };

                // The rollback happens after the response is fully built, so the mapped DTO is
                // kept while any database effects of loading or mapping are undone.
                transaction.Rollback();

                return response;
            }
        }
    }
}
