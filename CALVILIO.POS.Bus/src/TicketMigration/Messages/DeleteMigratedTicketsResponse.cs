/*
 * An empty protobuf message that replies to a request to delete migrated tickets.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class DeleteMigratedTicketsResponse : AbstractMessage
    {
    }
}
