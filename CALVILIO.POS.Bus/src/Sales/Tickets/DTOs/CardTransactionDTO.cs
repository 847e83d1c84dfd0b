/*
 * Records a card transaction as an id, an XML details string and a CardTransactionType. Equality
 * covers all three fields, with a matching hash.
 */
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs
{
    public class CardTransactionDTO
    {
        /// <summary>
        /// Defaults are empty strings and CardTransactionType.ClearOne, so a fresh instance has no
        /// null strings.
        /// </summary>
        public CardTransactionDTO()
        {
            TransactionId = "";
            XmlDetails = "";
            TransactionType = CardTransactionType.ClearOne; 
        }

        public string TransactionId { get; set; }
        public string XmlDetails { get; set; }
        public CardTransactionType TransactionType { get; set; }

        protected bool Equals(CardTransactionDTO other)
        {
            // string.Equals compares by exact, case-sensitive value, so XmlDetails must match
            // character for character, whitespace included.
            return string.Equals(TransactionId, other.TransactionId) && string.Equals(XmlDetails, other.XmlDetails) && TransactionType == other.TransactionType;
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((CardTransactionDTO) obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = (TransactionId != null ? TransactionId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (XmlDetails != null ? XmlDetails.GetHashCode() : 0);
                // The enum joins the hash through its underlying int value.
                hashCode = (hashCode * 397) ^ (int)TransactionType;
                return hashCode;
            }
        }
    }
}
