/*
 * Represents a sold lot as an id and a lot number compared by value, with a shared Null instance
 * whose id is 0 and whose number is empty.
 */
namespace CALVILIO.POS.Domain.Ordering
{
    public class SoldLot
    {
        /// <summary>
        /// Because Equals also compares runtime types, Null never equals new SoldLot(0, "") even
        /// though both have the same id, number and hash code.
        /// </summary>
        public static readonly SoldLot Null = new NullSoldLot();

        private readonly int id;
        private readonly string number;

        public SoldLot()
        {
            id = 0;
            number = "";
        }

        public SoldLot(int id, string number)
        {
            this.id = id;
            this.number = number;
        }

        public int Id => id;

        public string Number => number;

        protected bool Equals(SoldLot other)
        {
            return Id == other.Id && string.Equals(number, other.number);
        }

        public override bool Equals(object obj)
        {
            if (obj is null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((SoldLot)obj);
        }

        public override int GetHashCode()
        {
            // Multiplying the id by 397 before the XOR spreads it across the hash; a null number
            // contributes 0.
            return (Id*397) ^ (number != null ? number.GetHashCode() : 0);
        }

        private class NullSoldLot : SoldLot
        {
            public NullSoldLot() : base(0, "") { }
        }
    }
}
