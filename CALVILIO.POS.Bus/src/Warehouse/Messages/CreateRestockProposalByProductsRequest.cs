using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to create restock proposal by a set of products
    /// </summary>
    [DebuggerDisplay("ProductIds.Length = {ProductIds.Length}, SupplierId = {SupplierId}, WarehouseId = {WarehouseId}")]
    [TypeScriptMessage]
    public class CreateRestockProposalByProductsRequest : AbstractMessage
    {
        /// <summary>
        /// IDs of the products
        /// </summary>
        public int[] ProductIds { get; set; }


        /// <summary>
        /// Supplier ID
        /// </summary>
        public int SupplierId { get; set; }


        /// <summary>
        /// Warehouse ID
        /// </summary>
        public int WarehouseId { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreateRestockProposalByProductsRequest()
        {
            // An empty array rather than null keeps ProductIds.Length readable in the debugger
            // display when no products are given.
            ProductIds = [];
            // Zero is only the value before the caller sets the supplier the proposal is made for.
            SupplierId = 0;
            // Zero is likewise only the value before the caller sets the warehouse the proposal is
            // made for.
            WarehouseId = 0;
        }
    }
}
