/*
 * Runs delivery note operations for a sender. It creates a note from a ticket or from sales
 * orders, cancels a note, or reopens one and returns a Ticket. Each operation uses the matching
 * params built by ICreateDocumentParamsFactory.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Common.DTOs;
    using CALVILIO.POS.Domain.Documents;
    using CALVILIO.POS.Domain.Ordering;

    public interface IDeliveryNoteService
    {
        DeliveryNote Create(SenderDTO sender, int ticketId, CreateDeliveryNoteParams @params);
        void Cancel(SenderDTO sender, int noteId, CreateDeliveryNoteParams @params);
        Ticket Reopen(SenderDTO sender, int deliveryNoteId, ReopenDeliveryNoteParams @params);
        DeliveryNote Create(SenderDTO sender, CreateDeliveryNoteFromSalesOrderParams @params);
    }
}
