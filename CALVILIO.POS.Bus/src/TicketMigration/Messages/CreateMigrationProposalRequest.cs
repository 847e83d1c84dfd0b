/*
 * Sends a set of migration options to get a proposal back. Options starts as a default instance,
 * so callers can set its fields directly.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class CreateMigrationProposalRequest : AbstractMessage
    {
        public CreateMigrationProposalRequest()
        {
            Options = new MigrationOptionsDTO();
        }

        [ProtoMember(1)]
        public MigrationOptionsDTO Options { get; set; }
    }
}
