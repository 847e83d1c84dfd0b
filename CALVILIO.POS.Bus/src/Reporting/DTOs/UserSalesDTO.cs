/*
 * Per-user sales totals split by document kind: basic and standard invoices, basic and standard
 * refunds, delivery notes and cancellations, each with a count and net and gross amounts. It also
 * holds income and expense amounts with counts, plus one method id, name and total. Every field
 * starts at zero or empty.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserSalesDTO
    {
        public UserSalesDTO()
        {
            UserId = 0;
            UserName = string.Empty;
            BasicInvoiceNetAmount = decimal.Zero;
            BasicInvoiceGrossAmount = decimal.Zero;
            BasicInvoiceCount = 0;
            StandardInvoiceNetAmount = decimal.Zero;
            StandardInvoiceGrossAmount = decimal.Zero;
            StandardInvoiceCount = 0;
            BasicRefundCount = 0;
            BasicRefundNetAmount = decimal.Zero;
            BasicRefundGrossAmount = decimal.Zero;
            StandardRefundCount = 0;
            StandardRefundNetAmount = decimal.Zero;
            StandardRefundGrossAmount = decimal.Zero;
            DeliveryNoteGrossAmount = decimal.Zero;
            DeliveryNoteNetAmount = decimal.Zero;
            DeliveryNoteCount = 0;
            CancellationNetAmount = decimal.Zero;
            CancellationGrossAmount = decimal.Zero;
            CancellationCount = 0;
            IncomesAmount = decimal.Zero;
            IncomesCount = 0;
            ExpensesAmount = decimal.Zero;
            ExpensesCount = 0;
            MethodId = 0;
            MethodName = string.Empty;
            MethodTotalAmount = decimal.Zero;
        }
        public int UserId { get; set; }
        public string UserName  { get; set; }
        /// <summary>
        /// Basic invoice figures: a net amount, a gross amount and a count.
        /// </summary>
        public decimal BasicInvoiceNetAmount { get; set; }
        public decimal BasicInvoiceGrossAmount { get; set; }
        public int BasicInvoiceCount { get; set; }
        /// <summary>
        /// Standard invoice figures, kept apart from basic invoices.
        /// </summary>
        public decimal StandardInvoiceNetAmount { get; set; }
        public decimal StandardInvoiceGrossAmount { get; set; }
        public int StandardInvoiceCount { get; set; }
        /// <summary>
        /// Basic refund figures. In both the constructor and the property list, gross comes before
        /// net here, unlike the invoice groups.
        /// </summary>
        public decimal BasicRefundGrossAmount { get; set; }
        public decimal BasicRefundNetAmount { get; set; }
        public int BasicRefundCount { get; set; }
        /// <summary>
        /// Standard refund figures.
        /// </summary>
        public decimal StandardRefundGrossAmount { get; set; }
        public decimal StandardRefundNetAmount { get; set; }
        public int StandardRefundCount { get; set; }
        /// <summary>
        /// Delivery note figures, with the same gross, net and count layout.
        /// </summary>
        public decimal DeliveryNoteGrossAmount { get; set; }
        public decimal DeliveryNoteNetAmount { get; set; }
        public int DeliveryNoteCount { get; set; }
        /// <summary>
        /// Cancellation figures.
        /// </summary>
        public decimal CancellationNetAmount { get; set; }
        public decimal CancellationGrossAmount { get; set; }
        public int CancellationCount { get; set; }   
        /// <summary>
        /// Incomes and expenses each carry a single amount with no net and gross split.
        /// </summary>
        public decimal IncomesAmount { get; set; }
        public int IncomesCount { get; set; }
        public decimal ExpensesAmount { get; set; }
        public int ExpensesCount { get; set; }
        /// <summary>
        /// One method per instance. This DTO has no collection, so several methods need several
        /// rows.
        /// </summary>
        public int MethodId { get; set; }
        public string MethodName { get; set; }
        public decimal MethodTotalAmount { get; set; }
    }
}
