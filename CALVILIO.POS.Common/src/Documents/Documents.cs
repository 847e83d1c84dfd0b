/*
 * Declares enumerations for document kinds, incoming delivery note, purchase invoice and purchase
 * order statuses, refund sources, internal order serve modes, invoice content and series origin.
 * Most members carry a LocalizableDescription resource key and an explicit integer, which pins
 * each value so reordering members does not change the number. DocumentExternalInfoAction has
 * neither, and SerieOrigin has explicit numbers but no keys.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Documents
{
    /// <summary>
    /// Without explicit values these members number 0, 1 and 2 by position, so inserting a member
    /// before Delete would shift Delete and Cancel.
    /// </summary>
    public enum DocumentExternalInfoAction
    {
        Create,
        Delete,
        Cancel
    }

    public enum DocumentType
    {
        [LocalizableDescription("ENUM_DOCUMENT_TYPE_BASICINVOICE")]
        BasicInvoice = 0,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_STANDARDINVOICE")]
        StandardInvoice = 1,

        /// <summary>
        /// The resource key reads DELIVERYINVOICE rather than following the member name, so search
        /// by the key string when changing this text.
        /// </summary>
        [LocalizableDescription("ENUM_DOCUMENT_TYPE_DELIVERYINVOICE")]
        DeliveryNote = 2,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_BASICREFUND")]
        BasicRefund = 3,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_STANDARDREFUND")]
        StandardRefund = 4,

        /// <summary>
        /// The key adds INVOICE to the member name, so it does not match SalesOrder word for word.
        /// </summary>
        [LocalizableDescription("ENUM_DOCUMENT_TYPE_SALESORDERINVOICE")]
        SalesOrder = 5,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_PURCHASEORDER")]
        PurchaseOrder = 6,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_INCOMINGDELIVERYNOTE")]
        IncomingDeliveryNote = 7,

        [LocalizableDescription("ENUM_DOCUMENT_TYPE_PURCHASEINVOICE")]
        PurchaseInvoice = 8,
    }

    public enum IncomingDeliveryNoteStatus
    {
        [LocalizableDescription("ENUM_INCOMING_DELIVERY_NOTE_STATUS_DRAFT")]
        Draft = 0,

        [LocalizableDescription("ENUM_INCOMING_DELIVERY_NOTE_STATUS_CONFIRMED")]
        Confirmed = 1,

        [LocalizableDescription("ENUM_INCOMING_DELIVERY_NOTE_STATUS_INVOICED")]
        Invoiced = 2,
    }

    /// <summary>
    /// CancelPending is 0, so an unset or default value of this enum selects it.
    /// </summary>
    public enum InternalOrderServeMode
    {
        [LocalizableDescription("ENUM_SALES_ORDER_SERVE_MODE_CANCEL_PENDING")]
        CancelPending = 0,
        [LocalizableDescription("ENUM_SALES_ORDER_SERVE_MODE_CREATE_NEW_ORDER")]
        CreateNewOrder = 1
    }

    public enum InvoiceContentType
    {
        [LocalizableDescription("ENUM_INVOICE_CONTENT_TYPE_SINGLE_TICKET")]
        SingleTicket = 0,

        [LocalizableDescription("ENUM_INVOICE_CONTENT_TYPE_DELIVERY_NOTES")]
        DeliveryNotes = 1,
    }

    public enum PurchaseInvoiceStatus
    {
        [LocalizableDescription("ENUM_PURCHASE_INVOICE_STATUS_UNPAID")]
        Unpaid = 0,

        [LocalizableDescription("ENUM_PURCHASE_INVOICE_STATUS_PAID")]
        Paid = 1,

        [LocalizableDescription("ENUM_PURCHASE_INVOICE_STATUS_ACCOUNTED")]
        Accounted = 2,
    }

    public enum PurchaseOrderStatus
    {
        [LocalizableDescription("ENUM_PURCHASE_ORDER_STATUS_DRAFT")]
        Draft = 0,

        [LocalizableDescription("ENUM_PURCHASE_ORDER_STATUS_CONFIRMED")]
        Confirmed = 1,

        [LocalizableDescription("ENUM_PURCHASE_ORDER_STATUS_PARTIAL_DELIVERY")]
        PartialDelivery = 2,

        [LocalizableDescription("ENUM_PURCHASE_ORDER_STATUS_DELIVERED")]
        Delivered = 3,
    }

    /// <summary>
    /// Values run 0 to 6 with no gaps, in declaration order.
    /// </summary>
    public enum RefundSource
    {
        [LocalizableDescription("ENUM_REFUND_SOURCE_TICKET")]
        Ticket = 0,

        [LocalizableDescription("ENUM_REFUND_SOURCE_REOPEN")]
        Reopen = 1,

        /// <summary>
        /// The key uses CONVERSION, not the member name ConvertToStandard.
        /// </summary>
        [LocalizableDescription("ENUM_REFUND_SOURCE_CONVERSION")]
        ConvertToStandard = 2,

        [LocalizableDescription("ENUM_REFUND_SOURCE_INVOICE")]
        Invoice = 3,

        [LocalizableDescription("ENUM_REFUND_SOURCE_INVOICE_LINES")]
        InvoiceLines = 4,

        [LocalizableDescription("ENUM_REFUND_SOURCE_DELIVERY_NOTES")]
        DeliveryNotes = 5,

        [LocalizableDescription("ENUM_REFUND_SOURCE_SALES_ORDER")]
        SalesOrder = 6
    }

    /// <summary>
    /// Carries no LocalizableDescription keys, unlike the other enums here that have explicit
    /// numbers.
    /// </summary>
    public enum SerieOrigin
    {
        WebAdmin = 0,
        PointOfSale = 1
    }
}
