/*
 * Bus reply to setting serial numbers; it carries no data beyond the base message.
 */
using CALVILIO.POS.Bus.Common.Messages;

using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [ProtoContract]
    public class SetTicketLineSerialNumbersResponse : AbstractMessage
    {
        public SetTicketLineSerialNumbersResponse()
        {
        }
    }
}
