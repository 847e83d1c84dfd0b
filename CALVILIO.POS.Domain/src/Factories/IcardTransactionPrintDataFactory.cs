/*
 * Turns the card transactions of a ticket, sales order, delivery note, batch of delivery notes or
 * invoice into printable text lines laid out by a template.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Domain.Factories
{
	public interface ICardTransactionPrintDataFactory
	{
        string[] CreateFor(Ticket ticket, PrintTemplate template);
        string[] CreateFor(SalesOrder saleOrder, PrintTemplate template);
        string[] CreateFor(DeliveryNote note, PrintTemplate template);
        string[] CreateFor(DeliveryNote[] notes, PrintTemplate template);
        string[] CreateFor(Invoice invoice, PrintTemplate template);
    }
}
