/*
 * Groups DocumentType values into categories: purchase, refund, basic, standard and invoice, each
 * a membership test through IsIn. A type can belong to several categories at once; for example,
 * BasicRefund counts as refund, basic and invoice.
 */
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Common.Documents
{
    public static class DocumentTypeExtensions
    {
        public static bool IsPurchase(this DocumentType type)
        {
            return type.IsIn(DocumentType.PurchaseOrder, DocumentType.IncomingDeliveryNote, DocumentType.PurchaseInvoice);
        }

        public static bool IsRefund(this DocumentType type)
        {
            return type.IsIn(DocumentType.BasicRefund, DocumentType.StandardRefund);
        }

        public static bool IsBasic(this DocumentType type)
        {
            return type.IsIn(DocumentType.BasicInvoice, DocumentType.BasicRefund);
        }

        public static bool IsStandard(this DocumentType type)
        {
            return type.IsIn(DocumentType.StandardRefund, DocumentType.StandardInvoice);
        }

        public static bool IsInvoice(this DocumentType type)
        {
            // Refunds count as invoices here. This set is exactly the union of the IsBasic and
            // IsStandard sets.
            return type.IsIn(DocumentType.BasicInvoice, DocumentType.StandardInvoice, DocumentType.BasicRefund, DocumentType.StandardRefund);
        }
    }
}
