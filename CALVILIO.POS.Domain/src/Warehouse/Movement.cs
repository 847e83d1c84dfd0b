/*
 * Records an immutable stock change of one product in one warehouse, measured in sale units. Size
 * and color are optional but must be given together.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using System.Diagnostics;

namespace CALVILIO.POS.Domain.Warehouse
{
    /// <summary>
    /// Shows the movement in the debugger as quantity times product name, for example 5x Shirt.
    /// </summary>
    [DebuggerDisplay("{QuantityInSaleUnit}x{Product.Name}")]
    public class Movement : Entity<Movement>
    {
        readonly MovementSource source;
        readonly MovementProduct product;
        readonly int warehouseId;
        readonly decimal quantityInSaleUnit;
        readonly DateTime date;
        readonly int? sizeId;
        readonly int? colorId;

        protected Movement() { }

        /// <summary>
        /// The warehouse id must not be 0. Size and color must both be null or both be positive.
        /// The date is cut to midnight, so movements from the same day share one date.
        /// </summary>
        public Movement(DateTime date, int warehouseId, MovementSource source, MovementProduct product,
            decimal quantityInSaleUnit, int? sizeId, int? colorId)
        {
            Check.Require(warehouseId != 0, "El ID del almacén no puede ser 0");
            Check.Require(Equals(sizeId, null) == Equals(colorId, null), "Talla y color deben tener valores o ser ambos null");
            Check.Require(sizeId is null or > 0, "El sizeId debe ser mayor que cero");
            Check.Require(colorId is null or > 0, "El colorId debe ser mayor que cero");
            this.warehouseId = warehouseId;
            this.source = source;
            this.date = date.Date;
            this.product = product;
            this.quantityInSaleUnit = quantityInSaleUnit;
            this.sizeId = sizeId;
            this.colorId = colorId;
        }

        public virtual MovementSource Source { get { return source; } }

        public virtual int WarehouseId { get { return warehouseId; } }

        public virtual MovementProduct Product { get { return product; } }

        public virtual decimal QuantityInSaleUnit { get { return quantityInSaleUnit; } }

        public virtual DateTime Date { get { return date; } }

        /// <summary>
        /// Reports 0 when the movement has no size. ColorId does the same for color.
        /// </summary>
        public virtual int SizeId { get { return sizeId ?? 0; } }

        public virtual int ColorId { get { return colorId ?? 0; } }

        public override string ToString() { return string.Format("Movimiento/{0}", Id); }
    }
}
