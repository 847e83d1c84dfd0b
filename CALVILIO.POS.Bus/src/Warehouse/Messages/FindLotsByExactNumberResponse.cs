/*
 * Returns the lots found for an exact number. The array starts empty, so a reply with no matches
 * is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class FindLotsByExactNumberResponse : AbstractMessage
    {
        public FindLotsByExactNumberResponse()
        {
            Lots = new LotInListDTO[0];
        }

        [ProtoMember(1)]
        public LotInListDTO[] Lots { get; set; }
    }
}
