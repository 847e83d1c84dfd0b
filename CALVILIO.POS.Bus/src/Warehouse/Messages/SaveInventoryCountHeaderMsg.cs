/*
 * Request to save the header of an inventory count within an inventory, paired with a response
 * that carries no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SaveInventoryCountHeaderRequest : AbstractMessage
    {
        #region Constructors

        public SaveInventoryCountHeaderRequest()
        {
            // InventoryCount starts as a new, default DTO rather than null, and InventoryId as 0.
            InventoryCount = new InventoryCountDTO();
            InventoryId = 0;
        }

        #endregion

        #region Members

        public int InventoryId { get; set; }

        public InventoryCountDTO InventoryCount { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class SaveInventoryCountHeaderResponse : AbstractMessage
    {
        #region Constructors

        public SaveInventoryCountHeaderResponse()
        {
        }

        #endregion
    }
}
