using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Common.Restaurant{
/// <summary>
/// Representa la opcionalidad para imprimir en el formulario 'Imprimir en'.
/// </summary>
    public enum WherePrintMode{
/// <summary>
/// Representa la impresion en una impresora automatica.
/// </summary>
        [LocalizableDescription("ENUM_WHERE_PRINT_MODE_AUTOMATIC_PRINTER")]
        AutomaticPrinter,
/// <summary>
/// Representa la impresion en una impresora de tickets.
/// </summary>
        [LocalizableDescription("ENUM_WHERE_PRINT_MODE_TICKET_PRINTER")]
        TicketPrinter,
/// <summary>
/// Representa la impresion en una impresora de facturas.
/// </summary>
        [LocalizableDescription("ENUM_WHERE_PRINT_MODE_INVOICE_PRINTER")]
        InvoicePrinter
    }
}
