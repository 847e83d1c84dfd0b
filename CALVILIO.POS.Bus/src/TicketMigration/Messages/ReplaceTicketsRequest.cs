/*
 * Carries the invoice-to-substitute pairs, the same type a proposal returns. The array starts
 * empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketMigration.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class ReplaceTicketsRequest : AbstractMessage
    {
        public ReplaceTicketsRequest()
        {
            Replacements = new MigrationReplacementDTO[0];
        }

        [ProtoMember(1)]
        public MigrationReplacementDTO[] Replacements { get; set; }
    }
}
