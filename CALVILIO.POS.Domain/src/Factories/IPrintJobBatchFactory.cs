/*
 * Builds print job batches for documents in two ways. One set takes a POS, whose own printers are
 * used. The other takes a printer name and a template, and there only documents whose template
 * print port matches are printed, as the region notes say. Most methods accept an optional content
 * replacement.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Factories
{
    public interface IPrintJobBatchFactory
    {
        #region De pos (Se utilizarán las impresoras del pos en cuestión)
        PrintJobBatch Create(PosBase pos, Cancellation cancellation);
        /// <summary>
        /// By default the ticket is not a pre-invoice and scan-and-pay data is printed.
        /// </summary>
        PrintJobBatch Create(PosBase pos, Ticket ticket, bool isPreInvoice = false, bool showScanAndPayPrintData = true);
        /// <summary>
        /// isPaymentChanged has no default, so every caller has to state it.
        /// </summary>
        PrintJobBatch Create(PosBase pos, Invoice invoice, bool isPaymentChanged, string contentReplacement = null);
        PrintJobBatch Create(PosBase pos, DeliveryNote deliveryNote, string contentReplacement = null);
        PrintJobBatch Create(PosBase pos, SalesOrder salesOrder, string contentReplacement = null);
        /// <summary>
        /// Prints a gift document that contains only the given lines of the invoice.
        /// </summary>
        PrintJobBatch CreateForGift(PosBase pos, Invoice invoice, TicketLine[] linesToInclude);

        #endregion

        #region De IO o Printer (Solo imprimirán aquellos documentos cuyo templateK print port concida)
        PrintJobBatch Create(string printerName, PrintTemplate template, Invoice invoice, string contentReplacement = null);
        PrintJobBatch Create(string printerName, PrintTemplate template, DeliveryNote note, string contentReplacement = null);
        PrintJobBatch Create(string printerName, PrintTemplate template, DeliveryNote[] notes, string contentReplacement = null);
        PrintJobBatch Create(string printerName, PrintTemplate template, SalesOrder salesOrder, string contentReplacement = null);
        /// <summary>
        /// Unlike the POS overload, this one has no scan-and-pay flag.
        /// </summary>
        PrintJobBatch Create(string printerName, PrintTemplate template, Ticket ticket, bool isPreInvoice = false, string contentReplacement = null);

        #endregion
    }
}
