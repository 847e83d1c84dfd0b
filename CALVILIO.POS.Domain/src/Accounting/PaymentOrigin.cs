/*
 * Lists the four kinds of document a payment can originate from.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public enum PaymentOrigin
    {
        Ticket,
        Invoice,
        SalesOrder,
        DeliveryNote
    }
}
