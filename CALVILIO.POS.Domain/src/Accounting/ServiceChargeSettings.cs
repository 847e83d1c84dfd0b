/*
 * Immutable settings for a service charge: its rate, the VAT applied to it, which ticket type it
 * applies to, and whether ticket discounts are ignored. The shared Null instance has a rate of
 * zero, Vat.Null, VatNotIncluded and no discount ignoring. Equality is by value over all four
 * fields.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class ServiceChargeSettings
    {
        /// <summary>
        /// A shared zero-rate instance, so callers can use it instead of a null reference when no
        /// service charge is configured.
        /// </summary>
        public static readonly ServiceChargeSettings Null = new ServiceChargeSettings(0.0m, Vat.Null, TicketType.VatNotIncluded, false);

        private readonly decimal rate;
        private readonly Vat vat;
        private readonly TicketType applyTo;
        private readonly bool ignoreTicketDiscounts;

        /// <summary>
        /// Leaves vat null, which is why the Vat property falls back to Vat.Null.
        /// </summary>
        private ServiceChargeSettings()
        {
        }

        public ServiceChargeSettings(decimal rate, Vat vat, TicketType applyTo, bool ignoreTicketDiscounts)
        {
            // A VAT is required; the message asks for a 0% VAT when nothing should be applied.
            Check.Require(vat != null, "Siempre debe llevar un Vat. Si no quieres aplicar nada, que sea el Vat al 0%");
            this.vat = vat;
            this.rate = rate;
            this.applyTo = applyTo;
            this.ignoreTicketDiscounts = ignoreTicketDiscounts;
        }

        public decimal Rate
        {
            get { return rate; }
        }

        public Vat Vat
        {
            get { return vat ?? Vat.Null; }
        }

        public TicketType ApplyTo
        {
            get { return applyTo; }
        }

        public bool IgnoreTicketDiscounts
        {
            get { return ignoreTicketDiscounts; }
        }


        protected bool Equals(ServiceChargeSettings other)
        {
            // Compares the raw vat field, not the Vat property. An instance with a null field
            // therefore does not equal one holding Vat.Null, even though both report Vat.Null.
            return rate == other.rate && Equals(vat, other.vat) && applyTo == other.applyTo && ignoreTicketDiscounts.Equals(other.ignoreTicketDiscounts);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ServiceChargeSettings)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = rate.GetHashCode();
                hashCode = (hashCode * 397) ^ (vat != null ? vat.GetHashCode() : 0);
                // The enum's underlying integer value goes into the hash.
                hashCode = (hashCode * 397) ^ (int)applyTo;
                hashCode = (hashCode * 397) ^ ignoreTicketDiscounts.GetHashCode();
                return hashCode;
            }
        }
    }
}
