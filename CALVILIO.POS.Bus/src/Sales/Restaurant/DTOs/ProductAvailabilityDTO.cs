/*
 * Carries a product's id and name and two nullable quantities, a current one and a new one, with
 * value equality over all four. Equals(object) rejects null and other runtime types before calling
 * the protected typed Equals, and GetHashCode combines the same fields.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class ProductAvailabilityDTO
    {
        public ProductAvailabilityDTO()
        {
            Id = 0;
            Name = "";
            CurrentQuantity = null;
            NewQuantity = null;
        }

        public int Id { get; set; }
        public string Name { get; set; }

        /// <summary>
        /// Product quantity
        /// </summary>
        public decimal? CurrentQuantity { get; set; }

        /// <summary>
        /// Product quantity set to change when saving the product availability 
        /// </summary>
        public decimal? NewQuantity { get; set; }

        /// <summary>
        /// Nullable quantities are compared with lifted ==, so two nulls match but null and 0 do
        /// not. The other argument must be non-null; the only caller shown checks for null first.
        /// </summary>
        protected bool Equals(ProductAvailabilityDTO other)
        {
            return Id == other.Id && string.Equals(Name, other.Name) && CurrentQuantity == other.CurrentQuantity && NewQuantity == other.NewQuantity;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The check uses GetType() rather than a fixed type, so two instances of the same
            // subclass can still compare equal.
            if (obj.GetType() != this.GetType())
            {
                return false;
            }

            return Equals((ProductAvailabilityDTO)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id;
                hashCode = (hashCode * 397) ^ (Name != null ? Name.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ CurrentQuantity.GetHashCode();
                hashCode = (hashCode * 397) ^ NewQuantity.GetHashCode();
                return hashCode;
            }
        }
    }
}
