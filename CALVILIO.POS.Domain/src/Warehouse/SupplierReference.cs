/*
 * Pairs a supplier's own reference text with the unit of measurement it is bought in. Two
 * references are equal when both the text and the unit are equal.
 */
using System;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class SupplierReference
    {
        private readonly string reference;
        private readonly UnitOfMeasurement unit;

        /// <summary>
        /// Leaves both the reference and the unit null, and the equality members handle those
        /// nulls.
        /// </summary>
        public SupplierReference() { }
        public SupplierReference(string reference, UnitOfMeasurement unit)
        {
            this.reference = reference;
            this.unit = unit;
        }

        public string Reference
        {
            get { return reference; }
        }

        public UnitOfMeasurement Unit
        {
            get { return unit; }
        }

        protected bool Equals(SupplierReference other)
        {
            return string.Equals(reference, other.reference) && Equals(unit, other.unit);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((SupplierReference)obj);
        }

        public override int GetHashCode()
        {
            // A null reference or unit contributes 0. For example, when both are null the result
            // is 0 * 397 ^ 0 = 0.
            return (reference != null ? reference.GetHashCode() : 0) * 397 ^ (unit != null ? unit.GetHashCode() : 0);
        }
    }
}
