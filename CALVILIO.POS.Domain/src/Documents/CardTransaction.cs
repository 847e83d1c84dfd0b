/*
 * Holds a card payment transaction's identifier, XML details and transaction type as an immutable
 * entity, with a shared Null instance meaning no transaction.
 */
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Domain.Documents
{
    public class CardTransaction : Entity<CardTransaction>
    {
        /// <summary>
        /// Null is a single shared instance built by the parameterless constructor, so it carries
        /// empty strings and type ClearOne.
        /// </summary>
        public static readonly CardTransaction Null = new NullCardTransaction();

        private readonly string xmlDetails;
        private readonly string transactionId;
        private readonly CardTransactionType transactionType;

        /// <summary>
        /// Uses empty strings rather than nulls, so the getters never return null.
        /// </summary>
        public CardTransaction()
        {
            transactionId = string.Empty;
            xmlDetails = string.Empty;
            transactionType = CardTransactionType.ClearOne;
        }

        public CardTransaction(string transactionId, string xmlDetails, CardTransactionType transactionType)
        {
            // Both the id and the details must be non-null and non-empty.
            Check.Require(!string.IsNullOrEmpty(transactionId), "transactionId != null");
            Check.Require(!string.IsNullOrEmpty(xmlDetails), "XmlDetails != null");
            
            this.transactionId = transactionId;
            this.transactionType = transactionType;
            this.xmlDetails = xmlDetails;
        }
        
        public string XmlDetails { get { return xmlDetails; } }

        public string TransactionId { get { return transactionId; } }

        public CardTransactionType TransactionType { get { return transactionType; } }

        public override string ToString()
        {
            return string.Format("Transacción Tarjeta/{0}: {1}", Id, transactionId);
        }

        private class NullCardTransaction : CardTransaction
        {            
        }
    }
}
