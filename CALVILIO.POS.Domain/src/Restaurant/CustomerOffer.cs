/*
 * Pairs an Offer with an optional per-business-day cap on how often it may be applied for a
 * customer, as an immutable value whose equality covers both fields.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Offers;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class CustomerOffer
    {
        private readonly Offer offer;
        private readonly int? maxApplicationsPerBusinessDay;

        protected CustomerOffer()
        {
        }

        /// <summary>
        /// The cap may be null, which skips the range check, or any value from 0 upward.
        /// </summary>
        public CustomerOffer(Offer offer, int? maxApplicationsPerBusinessDay)
        {
            Check.Require(offer != null, "La oferta no puede ser nula");
            Check.Require(!maxApplicationsPerBusinessDay.HasValue || maxApplicationsPerBusinessDay >= 0, "Si está limitado, el número máximo debe ser >= 0");

            this.offer = offer;
            this.maxApplicationsPerBusinessDay = maxApplicationsPerBusinessDay;
        }

        public Offer Offer
        {
            get { return offer; }
        }

        public int? MaxApplicationsPerBusinessDay
        {
            get { return maxApplicationsPerBusinessDay; }
        }

        protected bool Equals(CustomerOffer other)
        {
            return Equals(offer, other.offer) && maxApplicationsPerBusinessDay == other.maxApplicationsPerBusinessDay;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime types must match, so a subclass instance never equals a base instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((CustomerOffer)obj);
        }

        /// <summary>
        /// Combines both fields with the multiply-by-397-then-xor pattern; a null cap hashes as 0.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (offer.GetHashCode() * 397) ^ (maxApplicationsPerBusinessDay.GetHashCode());
            }
        }
    }
}
