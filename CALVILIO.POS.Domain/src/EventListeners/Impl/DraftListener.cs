/*
 * Removes the saved sales-order and delivery-note drafts tied to a ticket once that ticket becomes
 * a sales order, a delivery note or a single-ticket invoice, or is cancelled. Each of the four
 * handlers takes the ticket from its event and passes it to one shared private helper, which
 * deletes through both draft repositories in turn.
 */
using System.Linq;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.EventListeners.Impl
{
    public class DraftListener : IDomainEventListener<SalesOrderCreatedEvent>,
                                 IDomainEventListener<InvoiceCreatedEvent>,
                                 IDomainEventListener<DeliveryNoteCreatedEvent>,
                                 IDomainEventListener<TicketCancelledEvent>
    {
        private readonly ISalesOrderDraftRepository salesOrderDraftRepository;
        private readonly IDeliveryNoteDraftRepository deliveryNoteDraftRepository;

        public DraftListener(ISalesOrderDraftRepository salesOrderDraftRepository, IDeliveryNoteDraftRepository deliveryNoteDraftRepository)
        {
            this.salesOrderDraftRepository = salesOrderDraftRepository;
            this.deliveryNoteDraftRepository = deliveryNoteDraftRepository;
        }

        public void Notify(SalesOrderCreatedEvent args)
        {
            DeleteDraft(args.SalesOrder.Ticket);
        }

        public void Notify(InvoiceCreatedEvent args)
        {
            // Invoices with any other content type are never resolved to a ticket, so their drafts
            // are left in place.
            if (args.Invoice.ContentType == InvoiceContentType.SingleTicket)
            {
                // Cast throws if an item is not a Ticket, and Single throws unless there is
                // exactly one item, so a single-ticket invoice must hold exactly one ticket.
                DeleteDraft(args.Invoice.Items.Cast<Ordering.Ticket>().Single());
            }
        }

        public void Notify(DeliveryNoteCreatedEvent args)
        {
            DeleteDraft(args.DeliveryNote.Ticket);
        }

        public void Notify(TicketCancelledEvent args)
        {
            DeleteDraft(args.Ticket);
        }

        /// <summary>
        /// Clears both kinds of draft whatever document was created, so a ticket turned into a
        /// sales order also loses any delivery-note draft.
        /// </summary>
        private void DeleteDraft(Ordering.Ticket ticket)
        {
            salesOrderDraftRepository.DeleteByTicket(ticket);
            // Runs only if the sales-order deletion did not throw.
            deliveryNoteDraftRepository.DeleteByTicket(ticket);
        }
    }
}
