using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Warehouse
{
    // Este Product específico que se utiliza en ProductionLine no es lo mismo que el Product de Catalogue
    public class ProducedOrConsumedProduct
    {
        private readonly int id;
        private readonly string name;
        private readonly decimal costPrice;
        private readonly bool hasLotControl;
        private readonly bool generateAutomaticLot;

        private ProducedOrConsumedProduct()
        {
        }

        /// <summary>
        /// Id must be positive and name non-empty; the cost price is not checked and may be zero or
        /// negative.
        /// </summary>
        public ProducedOrConsumedProduct(int id, string name, decimal costPrice, bool hasLotControl, bool generateAutomaticLot)
        {
            Check.Require(id > 0, "El ID debe ser mayor que 0.");
            Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");

            this.id = id;
            this.name = name;
            // Rounded to 5 decimals on entry, e.g. 1.234567 becomes 1.23457. CostPrice, Equals and
            // GetHashCode all see the rounded value.
            this.costPrice = Math.Round(costPrice, 5);
            this.hasLotControl = hasLotControl;
            this.generateAutomaticLot = generateAutomaticLot;
        }

        public int Id
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public decimal CostPrice
        {
            get { return costPrice; }
        }

        /// <summary>
        ///     Indica si el producto está sometido a control de
        ///     lotes. Esto es, un stock mínimo por lote además del stock mínimo global.
        /// </summary>
        public bool HasLotControl
        {
            get { return hasLotControl; }
        }

        /// <summary>
        ///     Indica si el producto tiene activada la generación automática de lotes
        /// </summary>
        public bool GenerateAutomaticLot
        {
            get { return generateAutomaticLot; }
        }

        /// <summary>
        /// Compares every field, so the same product id with a different cost or lot flag is a
        /// different value.
        /// </summary>
        protected bool Equals(ProducedOrConsumedProduct other)
        {
            return id == other.id && name == other.name && costPrice == other.costPrice && hasLotControl == other.hasLotControl &&
                   generateAutomaticLot == other.generateAutomaticLot;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact runtime type required, so a derived instance never equals a base one.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((ProducedOrConsumedProduct) obj);
        }

        public override int GetHashCode()
        {
            // Unchecked so the 397 multiplications wrap instead of throwing on overflow.
            unchecked
            {
                int hashCode = id;
                hashCode = (hashCode*397) ^ (name != null ? name.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ costPrice.GetHashCode();
                hashCode = (hashCode*397) ^ hasLotControl.GetHashCode();
                hashCode = (hashCode*397) ^ (generateAutomaticLot.GetHashCode());
                return hashCode;
            }
        }
    }
}
