/*
 * Kinds of card transaction sent to the Adyen terminal, including referenced refunds.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public enum AdyenTransactionType
    {
        Sale,
        Refund,
        ReferencedRefund
    }
}
