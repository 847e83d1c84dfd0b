/*
 * Holds one product's storage settings in a warehouse: a location, minimum and maximum stock, and
 * an optional size and color that must appear together. Internally a missing size or color is kept
 * as null, and the Size and Color properties turn that back into the shared Null instances. A
 * discriminator string of the form sizeId/colorId is built at construction. Equality and hashing
 * are by value over warehouse, size, color, location and both stock limits, not the discriminator.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using System.Text;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using WarehouseEntity = CALVILIO.POS.Domain.Warehouse.Warehouse;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class StorageOptions
    {
        private readonly WarehouseEntity warehouse;
        private readonly Size size;
        private readonly Color color;
        private readonly string location;
        private readonly decimal minStock;
        private readonly decimal maxStock;
        private readonly string discriminator;

        /// <summary>
        /// Leaves every field at its default, including a null location and discriminator.
        /// </summary>
        [UsedImplicitly]
        private StorageOptions()
        {
        }

        /// <summary>
        /// Builds options without size or color by passing both Null instances.
        /// </summary>
        public StorageOptions(WarehouseEntity warehouse, string location, decimal minStock, decimal maxStock) : this(warehouse, location, minStock, maxStock, Size.Null, Color.Null)
        {
        }

        public StorageOptions(WarehouseEntity warehouse, string location, decimal minStock, decimal maxStock, Size size, Color color)
        {
            Check.Require(warehouse != null, "warehouse != null");
            Check.Require(location != null, "location != null");
            Check.Require(minStock >= 0, "minStock debe ser >= 0");
            // Stock limits must satisfy 0 ≤ min ≤ max. For example, 5 and 5 pass, while 5 and 3
            // fail.
            Check.Require(maxStock >= minStock, "maxStock debe ser >= minStock");
            Check.Require(size != null, "size debe ser != null");
            Check.Require(color != null, "El color no puede ser nulo");
            // Size and color go together: both Null, or both real values.
            Check.Require(color == Color.Null && size == Size.Null || color != Color.Null && size != Size.Null, "O lleva tallas y colores, o no lleva ninguna de las cosas");

            this.warehouse = warehouse;
            this.location = location;
            this.minStock = minStock;
            this.maxStock = maxStock;
            // Null instances are stored as null, so HasSizeAndColor and equality work on null
            // rather than on the placeholders.
            this.size = size == Size.Null ? null : size;
            this.color = color == Color.Null ? null : color;

            // Missing size or color contributes 0. For example, size 3 with color 7 gives "3/7",
            // and no size or color gives "0/0".
            discriminator = "{0}/{1}".F(
                this.size.ToMaybe().Convert(x => x.Id).GetValueOr(0),
                this.color.ToMaybe().Convert(x => x.Id).GetValueOr(0));
        }
        public bool HasSizeAndColor => size != null && color != null;
        public decimal MinStock => minStock;
        public decimal MaxStock => maxStock;
        public WarehouseEntity Warehouse => warehouse;
        public string Location => location;

        /// <summary>
        /// True only with zero minimum and maximum and an empty location.
        /// </summary>
        public bool IsEmpty => minStock == 0 && maxStock == 0 && string.IsNullOrEmpty(location);
        public Size Size => size ?? Size.Null;
        public Color Color => color ?? Color.Null;

        protected bool Equals(StorageOptions other)
        {
            // Compares size and color as stored (possibly null) and the location as an ordinal
            // string.
            return Equals(warehouse, other.warehouse) && Equals(size, other.size) && Equals(color, other.color) && location == other.location && minStock == other.minStock && maxStock == other.maxStock;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((StorageOptions)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Null members contribute 0, and the fields match those Equals compares.
                var hashCode = (warehouse != null ? warehouse.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (size != null ? size.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (color != null ? color.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (location != null ? location.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ minStock.GetHashCode();
                hashCode = (hashCode * 397) ^ maxStock.GetHashCode();
                return hashCode;
            }
        }
    }
}
