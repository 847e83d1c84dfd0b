/*
 * Gets a transaction reference by deserializing the XML as RedsysCardTransactionData and returning
 * the Invoice of its Result.
 */
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Redsys
{
    public class RedsysTransactionReferenceProvider : ITransactionReferenceProvider
    {
        public string GetReference(string xmlTransactionDetails)
        {
            return XmlSerializer<RedsysCardTransactionData>
                .Deserialize(xmlTransactionDetails).Result.Invoice;
        }
    }
}
