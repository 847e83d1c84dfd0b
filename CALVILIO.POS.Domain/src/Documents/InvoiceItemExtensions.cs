/*
 * Casts an invoice item to the requested type; a mismatched type throws InvalidCastException.
 */
namespace CALVILIO.POS.Domain.Documents;

public static class InvoiceItemExtensions
{
    public static T As<T>(this IInvoiceItem item)
    {
        return (T)item;
    }
}
