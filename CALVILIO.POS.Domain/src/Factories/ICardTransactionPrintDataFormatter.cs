/*
 * Turns card payments into printable text lines for a template, and CanFormat tells whether a
 * given set of payments is handled.
 */
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Factories
{
	public interface ICardTransactionPrintDataFormatter
	{
        bool CanFormat(DocumentPayment[] cardPayments);
        string[] Format(DocumentPayment[] cardPayments, PrintTemplate template);
    }
}
