/*
 * Holds the settings for a fixed tip: a rate, the VAT applied to it, the ticket type it applies to
 * and whether ticket discounts are ignored. Vat.Null is stored as null internally and turned back
 * into Vat.Null on read, so equality and hashing treat both inputs alike. The static Null instance
 * has a zero rate and no VAT.
 */
using System;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class FixedTipSettings
    {
        private readonly decimal tipRate;
        private readonly Vat tipVat;
        private readonly TicketType applyTo;
        private readonly bool ignoreTicketDiscounts;
        /// <summary>
        /// Built through the public constructor, so its VAT field is stored as null.
        /// </summary>
        public static readonly FixedTipSettings Null = new FixedTipSettings(0, Vat.Null, TicketType.VatIncluded, false);

        private FixedTipSettings()
        { }

        public FixedTipSettings(decimal tipRate, Vat tipVat, TicketType applyTo, bool ignoreTicketDiscounts)
        {
            // object.Equals accepts a null argument, so both null and Vat.Null end up stored as
            // null. For example, a settings object built with a null VAT equals one built with
            // Vat.Null when the other values match.
            this.tipVat = object.Equals(tipVat, Vat.Null) ? null : tipVat;
            this.tipRate = tipRate;
            this.applyTo = applyTo;
            this.ignoreTicketDiscounts = ignoreTicketDiscounts;
        }

        public decimal TipRate => tipRate;
        public Vat TipVat => tipVat ?? Vat.Null;
        public TicketType ApplyTo => applyTo;
        public bool IgnoreTicketDiscounts => ignoreTicketDiscounts;

        protected bool Equals(FixedTipSettings other)
        {
            return tipRate == other.tipRate && Equals(tipVat, other.tipVat) && applyTo == other.applyTo && ignoreTicketDiscounts == other.ignoreTicketDiscounts;
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((FixedTipSettings) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-and-xor steps wrap around instead of throwing on
            // overflow.
            unchecked
            {
                var hashCode = tipRate.GetHashCode();
                hashCode = (hashCode * 397) ^ (tipVat != null ? tipVat.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (int) applyTo;
                hashCode = (hashCode * 397) ^ ignoreTicketDiscounts.GetHashCode();
                return hashCode;
            }
        }
    }
}
