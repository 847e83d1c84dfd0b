/*
 * Bus request to replace or assign the serial numbers on one line of a ticket. The line is named
 * by both the ticket id and the line id.
 */
using CALVILIO.POS.Bus.Common.Messages;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class SetTicketLineSerialNumbersRequest : AbstractMessage
    {
        public SetTicketLineSerialNumbersRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            // Starts as an empty array, so a new request carries no serial numbers rather than
            // null.
            SerialNumbers = new string[0];
        }

        [ProtoMember(1)]
        public int TicketId { get; set; }

        [ProtoMember(2)]
        public int TicketLineId { get; set; }

        [ProtoMember(3)]
        public string[] SerialNumbers { get; set; }
    }
}
