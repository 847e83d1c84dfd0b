/*
 * Plain data for one closed close-out as the integration services serialize it: the period it
 * covered, who opened and closed it, the document number ranges per serie, the summed amounts, and
 * payment totals per method, split by the kind of document paid. The classes only hold values;
 * nothing here computes or checks them.
 */
using System;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// A closed system close-out with the figures of its balance report.
    /// </summary>
    public class SystemCloseOutModel
    {
        public int Number { get; set; }
        /// <summary>
        /// Unlike OpenDate and CloseDate, this property has no SerializeAsDateTime attribute.
        /// </summary>
        public DateTime BusinessDay { get; set; }
        [SerializeAsDateTime]
        public DateTime OpenDate { get; set; }
        public int OpenerUserId { get; set; }
        [SerializeAsDateTime]
        public DateTime CloseDate { get; set; }
        public int CloserUserId { get; set; }
        public int WorkplaceId { get; set; }
        [SerializeAsArray(ElementName = "Document")]
        public DocumentInSystemCloseOutModel[] Documents { get; set; }
        public AmountInSystemCloseOutModel Amounts { get; set; }
        /// <summary>
        /// All four payment lists use the element name Payment for their items; the property
        /// holding each list is what tells them apart.
        /// </summary>
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInSystemCloseOutModel[] InvoicePayments { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInSystemCloseOutModel[] SalesOrderPayments { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInSystemCloseOutModel[] DeliveryNotePayments { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PaymentInSystemCloseOutModel[] TicketPayment { get; set; }
    }
    public class DocumentInSystemCloseOutModel
    {
        public string Serie { get; set; }
        /// <summary>
        /// FirstNumber and LastNumber bound the serie's numbers in the close-out, while Count and
        /// Amount are set on their own and are not derived from that range.
        /// </summary>
        public int FirstNumber { get; set; }
        public int LastNumber { get; set; }
        public int Count { get; set; }
        public decimal Amount { get; set; }
    }
    public class AmountInSystemCloseOutModel
    {
        public decimal NetAmount { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public decimal VatAmount { get; set; }
    }
    public class PaymentInSystemCloseOutModel
    {
        public string MethodName { get; set; }
        public decimal Amount { get; set; }
    }
}
