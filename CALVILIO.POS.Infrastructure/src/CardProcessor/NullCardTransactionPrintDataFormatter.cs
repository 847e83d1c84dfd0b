/*
 * Fallback formatter that accepts a payment set only when no payment carries a real card
 * transaction, which includes an empty set, and then prints a single empty string.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

using global::System.Linq;

using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Printing;

public class NullCardTransactionPrintDataFormatter : ICardTransactionPrintDataFormatter
{
    public bool CanFormat(DocumentPayment[] cardPayments)
    {
        return cardPayments.All(x => x.CardTransaction == CardTransaction.Null);
    }

    public string[] Format(DocumentPayment[] cardPayments, PrintTemplate template)
    {
        return new[] { string.Empty };
    } 
}
