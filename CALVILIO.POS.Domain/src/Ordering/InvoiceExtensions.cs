/*
 * Adds two repository-backed checks on invoices. The first looks up the invoice's series by name
 * and reports whether that series is marked for training. The second refuses conversion to a
 * standard invoice, with a localized message, as soon as any refund of the invoice exists.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Repositories;
using System.Linq;

namespace CALVILIO.POS.Domain.Ordering
{
    public static class InvoiceExtensions {
        
        public static bool IsForTraining(this Invoice invoice, ISerieRepository serieRepository) {
            return serieRepository.FindByName(invoice.SerialNumber.SerieName).IsForTraining;
        }

        public static (bool canConvert, string reason) CanConvertToStandard(this Invoice invoice, IInvoiceRepository invoiceRepository) {
            var refunds = invoiceRepository.FindRefundsOf(invoice.Id);
            if (refunds.Any())
                return (false, Localize.Text(CALVILIO.POS.Common.Localization.Res.Msg.MSG_INVOICE_HAS_BEEN_REFUNDED_OR_EMITED));

            return (true, string.Empty);
        }
    }
}
