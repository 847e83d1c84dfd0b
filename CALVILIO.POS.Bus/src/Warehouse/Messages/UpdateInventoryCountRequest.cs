/*
 * Request pairing an inventory id with one inventory count. Both start at empty defaults, with the
 * id at zero.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UpdateInventoryCountRequest : AbstractMessage
    {
        public UpdateInventoryCountRequest()
        {
            InventoryId = 0;
            Count = new InventoryCountDTO();
        }

        public int InventoryId { get; set; }
        public InventoryCountDTO Count { get; set; }
    }
}
