/*
 * Describes a product as it is bought: its id and name, VAT id, VAT rate, surcharge rate, unit,
 * supplier reference and an optional size and color. Size and color must be given together or both
 * left as their Null objects. They are stored as null internally and turned back into the Null
 * objects on read. Identity rests only on the id and the name.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchasedProduct
    {
        private readonly int id;
        private readonly string name;
        private readonly int vatId;
        private readonly decimal vatRate;
        private readonly decimal surchargeRate;
        private readonly UnitOfMeasurement unit;
        private readonly string supplierReference;

        private readonly Size size;
        private readonly Color color;

        protected PurchasedProduct() {}

        public PurchasedProduct(int id, string name, int vatId, decimal vatRate, decimal surchargeRate, UnitOfMeasurement unit, string supplierReference, Size size, Color color)
        {
            // Both must be set or both must be the Null object; a size with Color.Null, or the
            // other way round, is rejected.
            Check.Require(Equals(color, Color.Null) == Equals(size, Size.Null), "Talla y color deben tener valores o ser ambos null");

            this.id = id;
            this.vatRate = vatRate;
            this.vatId = vatId;
            this.name = name;
            this.unit = unit;
            this.surchargeRate = surchargeRate;
            this.supplierReference = supplierReference;
            // The Null object is stored as null here; the Size and Color getters turn it back into
            // the Null object.
            this.size = Equals(size, Size.Null) ? null : size;
            this.color = Equals(color, Color.Null) ? null : color;
        }

        public int Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public int VatId
        {
            get { return vatId; }
        }

        public decimal VatRate
        {
            get { return vatRate; }
        }

        public decimal SurchargeRate
        {
            get { return surchargeRate; }
        }

        public UnitOfMeasurement Unit
        {
            get { return unit; }
        }

        public string SupplierReference
        {
            get { return supplierReference; }
        }

        public Size Size
        {
            // Never returns null; a product without size gives Size.Null.
            get { return size ?? Size.Null; }
        }

        public Color Color
        {
            get { return color ?? Color.Null; }
        }

        public bool Equals(PurchasedProduct obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Only id and name count, so two products that differ in unit, VAT, size or color
            // still compare equal.
            return obj.id == id && Equals(obj.name, name);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Needs the exact type PurchasedProduct, so an instance of a subclass never equals
            // one.
            if (obj.GetType() != typeof(PurchasedProduct)) return false;
            return Equals((PurchasedProduct)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return (id*397) ^ (name != null ? name.GetHashCode() : 0);
            }
        }
    }
}
