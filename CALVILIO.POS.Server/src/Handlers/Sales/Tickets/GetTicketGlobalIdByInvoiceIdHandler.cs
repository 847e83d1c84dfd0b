/*
 * Finds the GlobalId of the ticket behind an invoice. It returns null when the invoice does not
 * exist or its content is delivery notes. Otherwise it reads the GlobalId of the invoice's first
 * item, taken as a Ticket.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    using System;
    using System.Linq;

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Server.Handlers.Common;

    public class GetTicketGlobalIdByInvoiceIdHandler : AutoCommitMessageHandler<GetTicketGlobalIdByInvoiceIdRequest>
    {
        private readonly IInvoiceRepository repository;

        public GetTicketGlobalIdByInvoiceIdHandler(IInvoiceRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetTicketGlobalIdByInvoiceIdRequest request)
        {
            return new GetTicketGlobalIdByInvoiceIdResponse() { GlobalId = this.GetTicketGlobalId(request.InvoiceId) };
        }

        private Guid? GetTicketGlobalId(int invoiceId)
        {
            var invoice = this.repository.FindById(invoiceId);
            if (invoice == null)
            {
                return null;
            }

            // Delivery-note invoices have no single ticket to point to, so they also give null.
            if (invoice.ContentType == CALVILIO.POS.Common.Documents.InvoiceContentType.DeliveryNotes)
            {
                return null;
            }

            // Cast throws InvalidCastException if an item is not a Ticket. First throws
            // InvalidOperationException when Items is empty.
            var documentable = invoice.Items.Cast<CALVILIO.POS.Domain.Ordering.Ticket>().First();
            return documentable.GlobalId;
        }
    }
}
