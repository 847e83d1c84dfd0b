/*
 * Response returning an inventory count in Count, which is set to an empty instance on
 * construction, so it is not null on a fresh response.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class UpdateInventoryCountResponse: AbstractMessage
    {
        public UpdateInventoryCountResponse()
        {
            Count = new InventoryCountDTO();
        }

        public InventoryCountDTO Count { get; set; }
    }
}
