/*
 * A protobuf message with no fields of its own, sent to ask for migration options.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class CreateMigrationOptionsRequest : AbstractMessage
    {
    }
}
