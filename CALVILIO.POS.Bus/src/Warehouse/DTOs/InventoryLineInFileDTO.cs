/*
 * One line of an inventory file as a protobuf contract: an optional product id, a description, a
 * barcode and the counted stock.
 */
using System;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class InventoryLineInFileDTO
    {
        public InventoryLineInFileDTO()
        {
            // A null Id means the line carries no product id, and the text fields start empty
            // rather than null.
            Id = null;
            Description = "";
            Barcode = "";
            ActualStock = 0;
        }

        [ProtoMember(1)]
        public int? Id { get; set; }

        [ProtoMember(2)]
        public String Description { get; set; }

        [ProtoMember(3)]
        public String Barcode { get; set; }

        [ProtoMember(4)]
        public decimal ActualStock { get; set; }
    }
}
