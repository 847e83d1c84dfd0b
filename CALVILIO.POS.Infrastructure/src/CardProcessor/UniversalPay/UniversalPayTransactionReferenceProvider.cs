/*
 * Deserializes stored UniversalPay transaction XML and returns its PaymentOperation value as the
 * transaction's reference.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.UniversalPay;

using CALVILIO.POS.Infrastructure.System;

public class UniversalPayTransactionReferenceProvider : ITransactionReferenceProvider
{
    public string GetReference(string xmlTransactionDetails)
    {
        var data = XmlSerializer<UniversalPayTransactionData>.Deserialize(xmlTransactionDetails);
        return data.PaymentOperation;
    }
}
