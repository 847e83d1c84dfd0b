/*
 * Wraps a migration proposal, which the constructor creates empty so the Proposal property is not
 * null on a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    public class CreateMigrationProposalResponse : AbstractMessage
    {
        public CreateMigrationProposalResponse()
        {
            Proposal = new MigrationProposalDTO();
        }

        [ProtoMember(1)]
        public MigrationProposalDTO Proposal { get; set; }
    }
}
