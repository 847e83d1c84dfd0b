/*
 * Links a stock movement to the inventory, product, size and color that produced it, as a set of
 * immutable ids.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class InventoryProductMovement
    {
        readonly int movementId;
        readonly int inventoryId;
        readonly int productId;
        readonly int sizeId;
        readonly int colorId;

        /// <summary>
        /// Movement, inventory and product ids must be positive. Size and color ids are not
        /// checked, so 0 passes.
        /// </summary>
        public InventoryProductMovement(int movementId, int inventoryId, int productId, int sizeId, int colorId)
        {
            Check.Require(inventoryId > 0, "El ID de inventario debe ser mayor que 0");
            Check.Require(movementId > 0, "El ID de movimiento debe ser mayor que 0");
            Check.Require(productId > 0, "El ID de producto debe ser mayor que 0");
            this.movementId = movementId;
            this.inventoryId = inventoryId;
            this.productId = productId;
            this.sizeId = sizeId;
            this.colorId = colorId;
        }

        public int MovementId { get { return this.movementId; } }
        public int InventoryId { get { return this.inventoryId; } }
        public int ProductId { get { return this.productId; } }
        public int SizeId { get { return this.sizeId; } }
        public int ColorId { get { return this.colorId; } }
    }
}
