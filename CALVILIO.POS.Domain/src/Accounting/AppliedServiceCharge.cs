/*
 * Holds an immutable snapshot of the service charge put on a ticket: its rate, VAT id and VAT
 * rate, surcharge rate, the ticket type it applies to, and whether ticket discounts are ignored.
 * Create copies these values out of ServiceChargeSettings and its Vat, and the public constructor
 * requires a VAT id above zero. The shared Null instance is built through the private constructor,
 * so it carries a VAT id of 0 and zero rates without going through that check. Equality and
 * hashing compare every field except the surcharge rate.
 */
using System;
using System.ComponentModel.DataAnnotations;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class AppliedServiceCharge 
    {
        /// <summary>
        /// Shared all-zero instance applying to VatIncluded tickets. Its VAT id is 0, which the
        /// public constructor would not accept.
        /// </summary>
        public static readonly AppliedServiceCharge Null = new AppliedServiceCharge();

        public static AppliedServiceCharge Create(ServiceChargeSettings settings)
        {
            // Reads settings.Vat for three values, so both settings and its Vat must be non-null.
            return new AppliedServiceCharge(settings.Rate, settings.Vat.Id, settings.Vat.VatRate, settings.Vat.SurchargeRate, settings.ApplyTo, settings.IgnoreTicketDiscounts);
        }
        private readonly decimal rate;
        private readonly int vatId;
        private readonly decimal vatRate;
        private readonly TicketType applyTo;
        private readonly decimal surchargeRate;
        private readonly bool ignoreTicketDiscounts;

        private AppliedServiceCharge()
        {
            rate = 0;
            vatId = 0;
            vatRate = 0;
            applyTo = TicketType.VatIncluded;
            surchargeRate = 0;
            ignoreTicketDiscounts = false;
        }

        public AppliedServiceCharge(decimal rate, int vatId, decimal vatRate, decimal surchargeRate, TicketType applyTo, bool ignoreTicketDiscounts)
        {
            // Every charge made through this constructor or Create has a VAT id greater than 0.
            Check.Require(vatId > 0, "El recargo por servicio debe tener un VatId > 0");

            this.rate = rate;
            this.vatId = vatId;
            this.vatRate = vatRate;
            this.surchargeRate = surchargeRate;
            this.applyTo = applyTo;
            this.ignoreTicketDiscounts = ignoreTicketDiscounts;
        }

        public decimal Rate => rate;
        public int VatId => vatId;
        public decimal VatRate => vatRate;
        public decimal SurchargeRate => surchargeRate;
        public TicketType ApplyTo => applyTo;
        public bool IgnoreTicketDiscounts => ignoreTicketDiscounts;

        /// <summary>
        /// Two charges that differ only in surcharge rate compare equal.
        /// </summary>
        protected bool Equals(AppliedServiceCharge other)
        {
            return rate == other.rate && vatId == other.vatId && applyTo == other.applyTo && vatRate == other.vatRate && ignoreTicketDiscounts.Equals(other.ignoreTicketDiscounts);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((AppliedServiceCharge)obj);
        }

        /// <summary>
        /// Hashes the same five fields Equals compares, so equal charges share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = rate.GetHashCode();
                hashCode = (hashCode * 397) ^ vatId;
                hashCode = (hashCode * 397) ^ (int)applyTo;
                hashCode = (hashCode * 397) ^ vatRate.GetHashCode();
                hashCode = (hashCode * 397) ^ ignoreTicketDiscounts.GetHashCode();
                return hashCode;
            }
        }
    }
}
