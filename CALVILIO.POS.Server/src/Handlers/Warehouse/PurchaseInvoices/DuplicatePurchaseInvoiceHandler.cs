/*
 * Prepares an edit form that copies an existing purchase invoice. The stored invoice is loaded,
 * checked against the user's rights and mapped to the edition DTO. The DTO is then stripped of
 * everything that ties it to the original, and the copy is returned without saving any new
 * invoice.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseInvoices
{
    public class DuplicatePurchaseInvoiceHandler : AbstractMessageHandler<DuplicatePurchaseInvoiceRequest>
    {
        private readonly IPurchaseInvoiceRepository repository;
        private readonly IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper;
        private readonly IWarehouseDocumentService service;

        public DuplicatePurchaseInvoiceHandler(IPurchaseInvoiceRepository repository
                                              , IPurchaseInvoiceToPurchaseInvoiceForEditionDTOMapper mapper
                                              , IWarehouseDocumentService service)
        {
            this.repository = repository;
            this.mapper = mapper;
            this.service = service;
        }

        public override AbstractMessage Handle(DuplicatePurchaseInvoiceRequest message)
        {
            using(var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var invoice = repository.FindById(message.Id);

                service.AssertUserCanHandlePurchaseInvoice(message.Sender.UserId.Value, message.Id);
                var dto = mapper.Map(invoice, message.Sender.UserId.Value);
                // An id of 0 leaves the copy without the original's database identity.
                dto.Id = 0;
                // The supplier's document number is replaced by GetCopyOfText applied to it, so
                // the copy's text differs from the original's.
                dto.SupplierDocumentNumber = dto.SupplierDocumentNumber.GetCopyOfText();
                // Delivery notes, payments and the serial number are cleared or reset. The copy
                // therefore starts with no linked notes, no payments and a blank serial number.
                dto.DeliveryNotes = new Bus.Warehouse.DTOs.IncomingDeliveryNoteInListDTO[0];
                dto.Payments = new Bus.Warehouse.DTOs.PurchaseInvoicePaymentDTO[0];
                dto.SerialNumber = new Bus.Sales.Tickets.DTOs.SerialNumberDTO();
                // The status is forced to Unpaid whatever the original's status was. This matches
                // the emptied payment list.
                dto.Status = PurchaseInvoiceStatus.Unpaid;
                // The transaction is committed, although the handler itself only reads the invoice
                // and changes the in-memory DTO.
                transaction.Commit();

                return new DuplicatePurchaseInvoiceResponse()
                {
                    Data = dto
                };
            }
        }
    }
}
