/*
 * Immutable value describing one product or add-in line of a kitchen course: its sale format, size
 * and colour as id/name pairs, plus a preparation type. Only the sale format name and the
 * preparation type are validated; ids and the size and colour names are stored as given. Equality
 * and hashing cover all seven fields, and Course uses this equality when deciding whether two
 * courses can be merged.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen
{
    public class CoursePreparedProduct
    {
        private readonly int saleFormatId;
        private readonly string saleFormatName;
        private readonly PreparationType preparationType;
        private readonly int sizeId;
        private readonly string sizeName;
        private readonly int colorId;
        private readonly string colorName;
        
        /// <summary>
        /// Leaves every field at its default (zero ids, null names and preparation type), so the
        /// preconditions of the other constructor do not hold for instances built here.
        /// </summary>
        protected CoursePreparedProduct()
        {}

        /// <summary>
        /// Fails a Check.Require precondition when the sale format name is null or empty or the
        /// preparation type is null; zero ids and null size or colour names are accepted.
        /// </summary>
        public CoursePreparedProduct(int saleFormatId, string saleFormatName, int sizeId, string sizeName, int colorId, string colorName, PreparationType preparationType)
        {
            Check.Require(!string.IsNullOrEmpty(saleFormatName), "El nombre del formato de venta no puede ser nulo o vacío");
            Check.Require(preparationType != null, "El tipo de preparación no puede ser nulo");

            this.saleFormatId = saleFormatId;
            this.saleFormatName = saleFormatName;
            this.preparationType = preparationType;
            this.sizeId = sizeId;
            this.sizeName = sizeName;
            this.colorId = colorId;
            this.colorName = colorName;
        }

        public int SaleFormatId
        {
            get { return saleFormatId; }
        }

        public string SaleFormatName
        {
            get { return saleFormatName; }
        }

        public PreparationType PreparationType
        {
            get { return preparationType; }
        }

        public int SizeId
        {
            get { return sizeId; }
        }

        public string SizeName
        {
            get { return sizeName; }
        }

        public int ColorId
        {
            get { return colorId; }
        }

        public string ColorName
        {
            get { return colorName; }
        }

		/// <summary>
		/// Compares every field. The strings use ordinal string.Equals, so a null name equals only
		/// another null name, and the preparation type uses its own Equals.
		/// </summary>
		protected bool Equals(CoursePreparedProduct other)
		{
			return saleFormatId == other.saleFormatId && string.Equals(saleFormatName, other.saleFormatName) && Equals(preparationType, other.preparationType) && sizeId == other.sizeId && string.Equals(sizeName, other.sizeName) && colorId == other.colorId && string.Equals(colorName, other.colorName);
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact same runtime type, so an instance never equals an instance of a
			// derived type even when the fields match.
			if (obj.GetType() != GetType()) return false;
			return Equals((CoursePreparedProduct) obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Folds the fields in declaration order with multiply-by-397 and XOR, and
				// unchecked lets the multiplication wrap instead of throwing. Null names or a null
				// preparation type contribute 0; for example, saleFormatId 2 starts the hash at 2,
				// which becomes 794 XOR the name's hash.
				var hashCode = saleFormatId;
				hashCode = (hashCode*397) ^ (saleFormatName != null ? saleFormatName.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (preparationType != null ? preparationType.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ sizeId;
				hashCode = (hashCode*397) ^ (sizeName != null ? sizeName.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ colorId;
				hashCode = (hashCode*397) ^ (colorName != null ? colorName.GetHashCode() : 0);
				return hashCode;
			}
		}
    }
}
