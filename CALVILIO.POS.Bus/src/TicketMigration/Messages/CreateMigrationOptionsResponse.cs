/*
 * Returns migration options. The constructor fills Options with a default instance, so the
 * property is not null on a new response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class CreateMigrationOptionsResponse : AbstractMessage
    {
        public CreateMigrationOptionsResponse()
        {
            Options = new MigrationOptionsDTO();
        }

        [ProtoMember(1)]
        public MigrationOptionsDTO Options { get; set; }
    }
}
