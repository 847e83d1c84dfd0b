/*
 * Recovers the reference of a stored card transaction from the XML that ClearOnePinpad saves in
 * CardTransactionDTO.XmlDetails. It deserializes that XML and returns NumOpCO.
 */
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Infrastructure.CardProcessor.ClearOne
{
    public class ClearOneTransactionReferenceProvider : ITransactionReferenceProvider
    {
        public string GetReference(string xmlTransactionDetails)
        {            
            var transactionData = XmlSerializer<ClearOneTransactionData>.Deserialize(xmlTransactionDetails);

            return transactionData.NumOpCO;
        }
    }
}
