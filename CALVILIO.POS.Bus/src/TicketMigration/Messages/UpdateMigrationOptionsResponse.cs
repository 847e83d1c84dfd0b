/*
 * Returns migration options after an update. It holds a default instance from the constructor
 * until a value is assigned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class UpdateMigrationOptionsResponse : AbstractMessage
    {
        public UpdateMigrationOptionsResponse()
        {
            Options = new MigrationOptionsDTO();
        }

        [ProtoMember(1)]
        public MigrationOptionsDTO Options { get; set; }
    }
}
