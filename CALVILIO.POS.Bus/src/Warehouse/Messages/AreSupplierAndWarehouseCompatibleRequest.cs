using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to know if a supplier is compatible with a warehouse.
    /// </summary>
    [DebuggerDisplay("SupplierId = {SupplierId}, WarehouseId = {WarehouseId}")]
    [TypeScriptMessage]
    public class AreSupplierAndWarehouseCompatibleRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the supplier.
        /// </summary>
        public int SupplierId { get; set; }


        /// <summary>
        /// ID of the warehouse.
        /// </summary>
        public int WarehouseId { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AreSupplierAndWarehouseCompatibleRequest()
        {
            // Zero is only the value before the caller sets the supplier ID that is checked
            // against the warehouse.
            SupplierId = 0;
            // Zero is likewise only the value before the caller sets the warehouse ID; both IDs
            // are sent as they stand.
            WarehouseId = 0;
        }
    }
}
