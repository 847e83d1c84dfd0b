/*
 * Returns the inventory lines built from an imported file. The array starts empty rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class ImportCompleteInventoryResponse : AbstractMessage
    {
        public ImportCompleteInventoryResponse()
        {
            Lines = new InventoryLineForEditionDTO[0];
        }

        [ProtoMember(1)]
        public InventoryLineForEditionDTO[] Lines { get; set; }
    }
}
