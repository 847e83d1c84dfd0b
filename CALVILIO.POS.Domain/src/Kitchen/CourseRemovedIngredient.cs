/*
 * Value naming an ingredient taken out of a kitchen course, identified by product id and sale
 * format. Course passes its sale format name to a localized message to build a note line, and it
 * compares arrays of these element by element when deciding whether two courses can be merged.
 * Equality and hashing cover all three properties.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen
{
    public class CourseRemovedIngredient
    {
        /// <summary>
        /// Skips the preconditions, leaving zero ids and a null name.
        /// </summary>
        public CourseRemovedIngredient() {}

        public CourseRemovedIngredient(int productId, int saleFormatId, string saleFormatName)
        {
            // Zero is rejected for both ids, and a null or empty name is rejected.
            Check.Require(productId != 0, "productId != 0");
            Check.Require(saleFormatId != 0, "El ID del formato de venta no puede ser 0");
            Check.Require(!string.IsNullOrEmpty(saleFormatName), "El nombre del formato de venta no puede ser nulo o vacío");

            ProductId = productId;
            SaleFormatId = saleFormatId;
            SaleFormatName = saleFormatName;
        }

        public int ProductId { get; private set; }
        public int SaleFormatId { get; private set; }
        public string SaleFormatName { get; private set; }

		protected bool Equals(CourseRemovedIngredient other)
		{
			return ProductId == other.ProductId && SaleFormatId == other.SaleFormatId && string.Equals(SaleFormatName, other.SaleFormatName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact same runtime type, so derived instances never compare equal.
			if (obj.GetType() != GetType()) return false;
			return Equals((CourseRemovedIngredient) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = ProductId;
				hashCode = (hashCode*397) ^ SaleFormatId;
				hashCode = (hashCode*397) ^ (SaleFormatName != null ? SaleFormatName.GetHashCode() : 0);
				return hashCode;
			}
		}
	}
}
