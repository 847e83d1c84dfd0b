using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using System.Diagnostics;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    /// <summary>
    /// Request to add a count to an inventory.
    /// </summary>
    [DebuggerDisplay("InventoryId = {InventoryId}, CategoryId = {CategoryId}, CountName = '{CountName}'")]
    [TypeScriptMessage]
    public class AddCountToInventoryRequest : AbstractMessage
    {
        /// <summary>
        /// ID of the inventory.
        /// </summary>
        public int InventoryId { get; set; }

        /// <summary>
        /// ID of the category of the count.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Name of the count.
        /// </summary>
        public string CountName { get; set; }


        /// <summary>
        /// Constructor
        /// </summary>
        public AddCountToInventoryRequest()
        {
            // Zero is only the value before the caller sets the inventory ID; the request is sent
            // with whatever InventoryId holds.
            InventoryId = 0;
            // Zero is likewise only the value before the caller sets the category for the new
            // count.
            CategoryId = 0;
            // Empty string rather than null keeps CountName a string in the serialized request and
            // in the debugger display when no name is set.
            CountName = string.Empty;
        }
    }
}
