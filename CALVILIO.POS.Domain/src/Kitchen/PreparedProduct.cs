/*
 * Immutable value describing a prepared product by sale format, preparation type, and catalogue
 * Size and Color objects. The Size.Null and Color.Null sentinels are stored internally as null.
 * The getters turn that null back into the sentinel, while equality and hashing work on the stored
 * nulls.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Kitchen
{
    public class PreparedProduct
    {
        private readonly int saleFormatId;
        private readonly string saleFormatName;
        private readonly PreparationType preparationType;
        private readonly Size size;
        private readonly Color color;
       
        /// <summary>
        /// Leaves all fields at their defaults; the Size and Color getters still return the
        /// sentinels because the stored values are null.
        /// </summary>
        protected PreparedProduct()
        {}

        public PreparedProduct(int saleFormatId, string saleFormatName, Size size, Color color, PreparationType preparationType)
        {
            Check.Require(!string.IsNullOrEmpty(saleFormatName), "El nombre del formato de venta no puede ser nulo o vacío");
            Check.Require(preparationType != null, "El tipo de preparación no puede ser nulo");

            this.saleFormatId = saleFormatId;
            this.saleFormatName = saleFormatName;
            this.preparationType = preparationType;
            // Normalising the sentinel to null makes a product built with Size.Null and one built
            // with a null size compare equal and hash the same.
            this.size = Equals(size, Size.Null) ? null : size;
            this.color = Equals(color, Color.Null) ? null : color;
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

        public Size Size
        {
            // Maps the stored null back to the sentinel, so callers get Size.Null rather than
            // null.
            get { return size ?? Size.Null; }
        }

        public Color Color
        {
            get { return color ?? Color.Null; }
        }

        protected bool Equals(PreparedProduct other)
        {
            return saleFormatId == other.saleFormatId && string.Equals(saleFormatName, other.saleFormatName) && Equals(preparationType, other.preparationType) && Equals(size, other.size) && Equals(color, other.color);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((PreparedProduct) obj);
        }

        public override int GetHashCode()
        {
            // Uses the same multiply-by-397 and XOR scheme as the other kitchen value types, with
            // null fields contributing 0, so an absent size or colour adds nothing to the hash.
            return (((saleFormatId * 397 ^ (saleFormatName != null ? saleFormatName.GetHashCode() : 0)) * 397 ^ (preparationType != null ? preparationType.GetHashCode() : 0)) * 397 ^ (size != null ? size.GetHashCode() : 0)) * 397 ^ (color != null ? color.GetHashCode() : 0);
        }
    }
}
