using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response to create purchase orders from proposals
    /// </summary>
    [DebuggerDisplay("CreatedOrders.Length = {CreatedOrders.Length}")]
    [TypeScriptMessage]
    public class CreatePurchaseOrdersFromProposalsByWarehouseResponse : AbstractMessage
    {
        /// <summary>
        /// Result the purchase orders proposal to use
        /// </summary>
        public PurchaseOrderInListDTO[] CreatedOrders { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public CreatePurchaseOrdersFromProposalsByWarehouseResponse()
        {
            // An empty array means no orders were created, and it keeps CreatedOrders.Length
            // readable for the debugger display.
            CreatedOrders = [];
        }
    }
}
