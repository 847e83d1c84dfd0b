/*
 * Carries a serial number and an optional product id for a movement search. SerialNumber starts as
 * an empty string and ProductId starts null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class SearchSerialNumberMovementsRequest : AbstractMessage
    {
        public SearchSerialNumberMovementsRequest()
        {
            SerialNumber = "";
            ProductId = null;
        }

        [ProtoMember(1)]
        public string SerialNumber { get; set; }

        [ProtoMember(2)]
        public Nullable<int> ProductId { get; set; }
    }
}
