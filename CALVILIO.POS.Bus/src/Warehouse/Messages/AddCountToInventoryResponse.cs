using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Response for a request of adding a count to an inventory.
    /// </summary>
    [DebuggerDisplay("Inventory = {Inventory}, Count = {Count}")]
    [TypeScriptMessage]
    public class AddCountToInventoryResponse : AbstractMessage
    {
        /// <summary>
        /// Inventory that contains the crated count.
        /// </summary>
        public InventoryForEditionDTO Inventory { get; set; }

        /// <summary>
        /// Count created for the given inventory.
        /// </summary>
        public InventoryCountDTO Count { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AddCountToInventoryResponse()
        {
            // The response carries both the whole inventory and the new count; each starts as an
            // empty object so neither serializes as null before the handler fills it.
            Inventory = new InventoryForEditionDTO();
            // Count starts as an empty object, like Inventory, so both parts of the response are
            // present even before the handler sets them.
            Count = new InventoryCountDTO();
        }
    }
}
