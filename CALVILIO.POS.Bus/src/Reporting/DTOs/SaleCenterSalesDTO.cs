/*
 * Totals one sale center's sales, split into basic and standard invoices, their refunds,
 * cancellations, delivery notes and table companions, each with counts and net and gross amounts.
 * The class has no constructor, so SaleCenterName starts null and every number starts at zero
 * until a caller fills it.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleCenterSalesDTO
    {
        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }

        // basic invoices
        public decimal NetBasicInvoices { get; set; }
        public decimal GrossBasicInvoices { get; set; }
        public int BasicRefundCount { get; set; }
        public int BasicInvoicesCount { get; set; }

        // cancellations
        public int CancellationCount { get; set; }
        public decimal GrossCancellations { get; set; }
        public decimal NetCancellations { get; set; }

        // companions
        public int TableCompanions { get; set; }
        /// <summary>
        /// AvgTableCompanions is stored as given; nothing here derives it from TableCompanions or
        /// from any invoice count.
        /// </summary>
        public decimal AvgTableCompanions { get; set; }

        // basic refunds
        public decimal NetBasicRefund { get; set; }
        public decimal GrossBasicRefund { get; set; }

        // standard invoices
        public decimal NetStandardInvoices { get; set; }
        public decimal GrossStandardInvoices { get; set; }
        public int StandardInvoicesCount { get; set; }

        // standard refunds
        public int StandardRefundCount { get; set; }
        public decimal NetStandardRefund { get; set; }
        public decimal GrossStandardRefund { get; set; }

        // delivery notes
        public int DeliveryNoteCount { get; set; }
        public decimal NetDeliveryNotes { get; set; }
        public decimal GrossDeliveryNotes { get; set; }
    }
}
