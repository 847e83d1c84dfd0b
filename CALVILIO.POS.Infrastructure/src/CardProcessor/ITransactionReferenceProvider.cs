/*
 * Extracts a transaction reference string from XML transaction details.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor
{
    public interface ITransactionReferenceProvider
    {
        string GetReference(string xmlTransactionDetails);
    }
}
