/*
 * Builds print data against a print template for each kind of document: tickets, cancellations,
 * delivery notes one at a time or in batches, sales orders and invoices. Each method returns a
 * sequence of print data.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Factories
{
	public interface IDocumentPrintDataFactory
	{
        /// <summary>
        /// By default there is no table payment reference, the ticket is not a pre-invoice, and
        /// scan-and-pay data is shown.
        /// </summary>
        IEnumerable<DocumentPrintData> CreateFor(Ticket ticket, PrintTemplate printTemplate, bool showTablePaymentReference = false, bool isPreInvoice = false, bool showScanAndPayPrintData = true);
		IEnumerable<DocumentPrintData> CreateFor(Cancellation cancellation, PrintTemplate printTemplate);
        IEnumerable<DocumentPrintData> CreateFor(DeliveryNote note, PrintTemplate printTemplate);
        IEnumerable<DocumentPrintData> CreateFor(SalesOrder salesOrder, PrintTemplate printTemplate);
        IEnumerable<DocumentPrintData> CreateFor(DeliveryNote[] notes, PrintTemplate printTemplate);
        IEnumerable<DocumentPrintData> CreateFor(Invoice invoice, PrintTemplate printTemplate, bool isPaymentChanged, bool isForSample = false);
        /// <summary>
        /// Builds gift print data that covers only the given lines of the invoice.
        /// </summary>
        IEnumerable<DocumentPrintData> CreateGiftFor(Invoice invoice, PrintTemplate printTemplate, TicketLine[] linesToInclude);
	}
}
