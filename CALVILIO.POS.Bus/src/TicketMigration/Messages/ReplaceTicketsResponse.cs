/*
 * An empty protobuf message that replies to a ticket replacement request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class ReplaceTicketsResponse : AbstractMessage
    {
    }
}
