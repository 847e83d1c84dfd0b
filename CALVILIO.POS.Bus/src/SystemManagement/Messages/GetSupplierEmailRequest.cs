/*
 * Request message naming a supplier and, optionally, a warehouse.
 */
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetSupplierEmailRequest : PosMessages.AbstractMessage
    {
        public GetSupplierEmailRequest()
        {
            // default values
            this.SupplierId = 0;
			// WarehouseId is nullable but starts at 0, not null, so it is null only when a sender
			// sets it to null.
			this.WarehouseId = 0;
        }

        public int SupplierId { get; set; }
        public int? WarehouseId { get; set; }
    }
}
