/*
 * Sends the lines read from an inventory file together with a date and a warehouse id. It uses the
 * same field layout and member numbers as the complete-import request.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class ImportPartialInventoryFromRequest : AbstractMessage
    {
        public ImportPartialInventoryFromRequest()
        {
            // The defaults are an empty line array, DateTime.MinValue and warehouse id 0, so an
            // unset request is not null anywhere.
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
