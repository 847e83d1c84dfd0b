/*
 * Gets the processor reference of a stored transaction by deserializing its XML details as
 * AdyenTransactionData and returning its PspReference.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen;

public class AgoraPayAdyenTransactionReferenceProvider : ITransactionReferenceProvider
{
    public string GetReference(string xmlTransactionDetails)
    {
        var response = System.XmlSerializer<AdyenTransactionData>.Deserialize(xmlTransactionDetails);
        return response.PspReference!;
    }
}
