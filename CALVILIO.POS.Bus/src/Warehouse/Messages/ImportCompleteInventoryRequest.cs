/*
 * Sends the lines read from an inventory file together with the inventory date and the warehouse
 * id. It has the same fields and member numbers as the partial-import request.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class ImportCompleteInventoryRequest : AbstractMessage
    {
        public ImportCompleteInventoryRequest()
        {
            // The defaults are an empty line array, DateTime.MinValue and warehouse id 0.
            InventoryCsvLines = new InventoryLineInFileDTO[0];
            Date = DateTime.MinValue;
            WarehouseId = 0;
        }

        [ProtoMember(1)]
        public InventoryLineInFileDTO[] InventoryCsvLines { get; set; }

        [ProtoMember(2)]
        public DateTime Date { get; set; }

        [ProtoMember(3)]
        public int WarehouseId { get; set; }
    }
}
