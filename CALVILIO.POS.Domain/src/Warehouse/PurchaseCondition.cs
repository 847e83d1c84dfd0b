/*
 * Holds the purchase terms for one unit of measurement as an immutable value: a price, a discount
 * rate, a cash discount, an optional warehouse and the dates between which the terms apply. The
 * constructor requires a unit and a discount rate between 0 and 1. Equality and the hash code both
 * use all seven fields, so two conditions are interchangeable only when every term and both dates
 * match.
 */
using System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchaseCondition
    {
        private readonly Warehouse warehouse;
        private readonly UnitOfMeasurement unit;
        private readonly decimal price;
        private readonly decimal discountRate;
        private readonly decimal cashDiscount;
        private readonly DateTime fromDate;
        private readonly DateTime toDate;

        /// <summary>
        /// Leaves every field at its default, so Unit is null and both dates are DateTime.MinValue.
        /// </summary>
        public PurchaseCondition() { }

        public PurchaseCondition(Warehouse warehouse, UnitOfMeasurement unit, decimal price, decimal discountRate, decimal cashDiscount, DateTime fromDate, DateTime toDate)
        {
            Check.Require(unit != null, "La unidad no puede ser nula");
            // The bounds are inclusive, so 0 and 1 both pass. 0.15 is accepted while 15 is
            // rejected.
            Check.Require(discountRate >= 0 && discountRate <= 1, "El ratio de descuento debe estar entre 0 y 1");
            this.warehouse = warehouse;
            this.unit = unit;
            this.price = price;
            this.discountRate = discountRate;
            this.cashDiscount = cashDiscount;
            this.fromDate = fromDate;
            this.toDate = toDate;
        }

        public Warehouse Warehouse
        {
            get { return warehouse; }
        }

        public UnitOfMeasurement Unit
        {
            get { return unit; }
        }

        public decimal Price
        {
            get { return price; }
        }

        public decimal DiscountRate
        {
            get { return discountRate; }
        }

        public decimal CashDiscount
        {
            get { return cashDiscount; }
        }

        public DateTime FromDate
        {
            get { return fromDate; }
        }

        public DateTime ToDate
        {
            get { return toDate; }
        }

        protected bool Equals(PurchaseCondition other)
        {
            // Warehouse and unit go through their own Equals, and a null on both sides counts as
            // equal. Dates compare by DateTime value.
            return Equals(warehouse, other.warehouse) && Equals(unit, other.unit) && price == other.price &&
                   discountRate == other.discountRate && cashDiscount == other.cashDiscount && fromDate.Equals(other.fromDate) &&
                   toDate.Equals(other.toDate);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact same runtime type, so a subclass instance never equals a plain
            // PurchaseCondition.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((PurchaseCondition) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null warehouse or unit adds 0, which keeps hashing consistent with Equals
                // treating two nulls as equal.
                int hashCode = (warehouse != null ? warehouse.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ (unit != null ? unit.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ price.GetHashCode();
                hashCode = (hashCode*397) ^ discountRate.GetHashCode();
                hashCode = (hashCode*397) ^ cashDiscount.GetHashCode();
                hashCode = (hashCode*397) ^ fromDate.GetHashCode();
                hashCode = (hashCode*397) ^ toDate.GetHashCode();
                return hashCode;
            }
        }
    }
}
