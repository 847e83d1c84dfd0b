/*
 * Returns the movements found for a serial number. The array starts empty, so a search with no
 * results gives an empty array, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class SearchSerialNumberMovementsResponse : AbstractMessage
    {
        public SearchSerialNumberMovementsResponse()
        {
            Movements = new SerialNumberMovementDTO[0];
        }

        [ProtoMember(1)]
        public SerialNumberMovementDTO[] Movements { get; set; }
    }
}
