/*
 * Carries a lot number and an optional product id for a lot lookup. Number defaults to an empty
 * string, not null, and ProductId defaults to null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class FindLotsByExactNumberRequest : AbstractMessage
    {
        public FindLotsByExactNumberRequest()
        {
            Number = "";
            ProductId = null;
        }

        [ProtoMember(1)]
        public String Number { get; set; }

        [ProtoMember(2)]
        public Nullable<int> ProductId { get; set; }
    }
}
