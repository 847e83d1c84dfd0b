/*
 * Describes one purchase invoice read from an import document under the element "PurchaseInvoice",
 * with its delivery notes and payments as repeated child elements. XOptional wrappers let the
 * importer tell a missing element from a present one. ProcessedDate can also be present but empty,
 * which is why the importer checks both IsPresent and HasValue.
 */
using System;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    [SerializeAs("PurchaseInvoice")]
    public class PurchaseInvoiceModel
    {
        public string Serie { get; set; }
        public int Number { get; set; }
        public SupplierInDocumentModel Supplier { get; set; }
        public XOptional<string> SupplierDocumentNumber { get; set; }

        [SerializeAsDate]
        public DateTime Date { get; set; }

        [SerializeAsArray(ElementName = "IncomingDeliveryNote")]
        public IncomingDeliveryNoteModel[] IncomingDeliveryNotes { get; set; }
        [SerializeAsArray(ElementName = "Payment")]
        public PurchaseInvoicePaymentModel[] Payments { get; set; }
        public XOptional<DocumentTotalsModel> Totals { get; set; }
        public bool Accounted { get; set; }

        [SerializeAsDate]
        public XOptional<DateTime> ReceptionDate { get; set; }
        public XOptionalNullable<DateTime> ProcessedDate { get; set; }
    }

    public class PurchaseInvoicePaymentModel
    {
        [SerializeAsDate]
        public DateTime Date { get; set; }
        public int MethodId { get; set; }
        public string MethodName { get; set; }
        public decimal Amount { get; set; }
    }
}
