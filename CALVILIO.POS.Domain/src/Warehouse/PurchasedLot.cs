/*
 * Pairs a lot's numeric id with its lot number as an immutable value. Two lots are equal only when
 * both the id and the number match, and Null is a shared instance for "no lot".
 */
namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchasedLot
    {
        private readonly int lotId;
        private readonly string lotNumber;

        /// <summary>
        /// Sets the same id and number as Null, so a default-built lot compares equal to
        /// PurchasedLot.Null.
        /// </summary>
        public PurchasedLot()
        {
            lotId = 0;
            lotNumber = "";
        }

        public PurchasedLot(int lotId, string lotNumber)
        {
            this.lotId = lotId;
            this.lotNumber = lotNumber;
        }

        public int LotId
        {
            get { return lotId; }
        }

        public string LotNumber
        {
            get { return lotNumber; }
        }

        protected bool Equals(PurchasedLot other)
        {
            // string.Equals compares ordinally and treats two null numbers as equal, so case
            // differences in the number make two lots unequal.
            return lotId == other.lotId && string.Equals(lotNumber, other.lotNumber);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((PurchasedLot) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (lotId*397) ^ (lotNumber != null ? lotNumber.GetHashCode() : 0);
            }
        }

        /// <summary>
        /// Compare with Equals rather than by reference: instances built with the same values also
        /// equal it.
        /// </summary>
        public static readonly PurchasedLot Null = new PurchasedLot(0, "");
    }
}
