/*
 * Immutable discount amount with the optional id of the user who granted it; a zero amount means
 * no discount, and the shared Null instance represents that case.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class DiscountValue
    {
        public static readonly DiscountValue Null = new DiscountValue();

        private readonly int? userId;
        private readonly decimal value;

        protected DiscountValue()
        {
            userId = null;
            value = 0;
        }

        public DiscountValue(decimal value, int? userId)
        {
            // The user id may be null or positive; the amount itself is not checked, so negative
            // amounts pass.
            Check.Require(!userId.HasValue || userId > 0, "El ID de usuario debe ser nulo o mayor que 0.");

            this.value = value;
            this.userId = userId;
        }

        public int? UserId
        {
            get { return userId; }
        }

        public decimal Value
        {
            get { return value; }
        }

        /// <summary>
        /// True for any non-zero amount, negative ones included.
        /// </summary>
        public bool HasValue
        {
            get { return value != 0; }
        }

        /// <summary>
        /// A non-zero value gets a new equal instance, while a zero value returns the shared Null
        /// and drops any user id, so cloning (0, user 5) yields a value that is not Equal to the
        /// original.
        /// </summary>
        public DiscountValue Clone()
        {
            return HasValue ? new DiscountValue(value, userId) : Null;
        }

        protected bool Equals(DiscountValue other)
        {
            return userId == other.userId && value == other.value;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((DiscountValue)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = userId.GetHashCode();
                hashCode = (hashCode * 397) ^ value.GetHashCode();
                return hashCode;
            }
        }
    }
}
