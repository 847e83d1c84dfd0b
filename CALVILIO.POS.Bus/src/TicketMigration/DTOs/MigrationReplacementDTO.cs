/*
 * Pairs an invoice id with a substitute id as a protobuf contract, and both ids default to zero.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.DTOs
{
    [ProtoContract]
    public class MigrationReplacementDTO
    {
        public MigrationReplacementDTO()
        {
            InvoiceId = 0;
            SubstituteId = 0;
        }

        [ProtoMember(1)]
        public int InvoiceId { get; set; }

        [ProtoMember(2)]
        public int SubstituteId { get; set; }
    }
}
