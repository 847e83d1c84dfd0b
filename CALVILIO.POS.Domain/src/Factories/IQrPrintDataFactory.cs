/*
 * Builds QR print data for scan-and-pay tickets, for standard invoices from either an invoice or a
 * ticket, and for a bare global id, and also returns the standard invoice URL as text.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Data;
using System;

namespace CALVILIO.POS.Domain.Factories
{
    public interface IQrPrintDataFactory
    {
        QRPrintData CreateForScanAndPay(Ticket ticket, PrintTemplate printTemplate);
        QRPrintData CreateForStandardInvoice(Invoice invoice, PrintTemplate printTemplate);
        QRPrintData CreateForStandardInvoice(Ticket ticket, PrintTemplate printTemplate);
        QRPrintData CreateForGlobalId(Guid globalId);
        /// <summary>
        /// The digital menu id is a nullable string, so null may be passed.
        /// </summary>
        string CreateStandardInvoiceUrl(Invoice invoice, string? digitalMenuGlobalId);
    }
}
