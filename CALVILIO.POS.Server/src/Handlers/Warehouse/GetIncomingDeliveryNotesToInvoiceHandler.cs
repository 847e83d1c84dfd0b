/*
 * Lists the incoming delivery notes that can be attached to a purchase invoice for one supplier.
 * The handler loads the invoice named in the request and takes its current note ids. It then
 * filters the notes the service returns for the sending user by supplier and invoiced state.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetIncomingDeliveryNotesToInvoiceHandler : AutoCommitMessageHandler<GetIncomingDeliveryNotesToInvoiceRequest>
    {
        private readonly IWarehouseDocumentService service;
        private readonly IPurchaseInvoiceRepository repository;

        public GetIncomingDeliveryNotesToInvoiceHandler(
            IWarehouseDocumentService service,
            IPurchaseInvoiceRepository repository)
        {
            this.service = service;
            this.repository = repository;
        }
        
        protected override AbstractMessage Process(GetIncomingDeliveryNotesToInvoiceRequest request)
        {
            var invoice = repository.FindById(request.InvoiceId);

            // If no invoice matches the id, the id list is empty, so only notes not yet invoiced
            // pass the filter below.
            var currentNoteIds = invoice?.DeliveryNotes.Select(x => x.Id).ToArray() ?? new int[0];
            
            // An invoiced note is kept only when it is already on this invoice, so its own notes
            // stay selectable while it is edited. For example, invoiced note 7 on this invoice is
            // kept, while note 8 invoiced elsewhere is dropped.
            var notes = service
                .FindIncomingDeliveryNotes(request.Sender.UserId.Value, false, null)
                    .Where(x => x.SupplierId == request.SupplierId)
                    .Where(x => !x.Invoiced || (x.Invoiced && currentNoteIds.Contains(x.Id)));
                
            return new GetIncomingDeliveryNotesToInvoiceResponse
            {
                Notes = notes.ToArray()
            };
        }
    }
}
