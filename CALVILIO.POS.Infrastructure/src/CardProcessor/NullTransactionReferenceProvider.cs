/*
 * Returns an empty reference for any transaction details, without reading the XML.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor;

public class NullTransactionReferenceProvider : ITransactionReferenceProvider
{
    public string GetReference(string xmlTransactionDetails)
    {
        return string.Empty;
    }
}
