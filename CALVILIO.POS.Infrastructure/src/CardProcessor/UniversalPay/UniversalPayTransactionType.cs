/*
 * Kinds of transaction supported by the UniversalPay card integration.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay
{
    public enum UniversalPayTransactionType
    {
        Sale,
        Refund
    }
}
