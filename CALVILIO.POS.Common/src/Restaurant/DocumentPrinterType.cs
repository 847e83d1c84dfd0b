/*
 * Lists the kinds of printed document a printer can be set to, each tagged with a localization key
 * for its display text.
 */
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant;

public enum DocumentPrinterType
{

    /// <summary>
    /// Members take implicit values from 0, so inserting or reordering one shifts every later
    /// number.
    /// </summary>
    [LocalizableDescription("ENUM_DOCUMENT_PRINTER_TYPE_TICKET")]
    Ticket,

    [LocalizableDescription("ENUM_DOCUMENT_PRINTER_TYPE_BASIC_INVOICE")]
    BasicInvoice,

    [LocalizableDescription("ENUM_DOCUMENT_PRINTER_TYPE_STANDARD_INVOICE")]
    StandardInvoice,

    [LocalizableDescription("ENUM_DOCUMENT_PRINTER_TYPE_DELIVERY_NOTE")]
    DeliveryNote,
}
