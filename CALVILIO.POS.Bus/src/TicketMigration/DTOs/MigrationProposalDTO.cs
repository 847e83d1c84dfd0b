/*
 * Holds a migration proposal as a protobuf contract: the gross totals, the reduction, the invoice
 * counts and the list of invoice-to-substitute replacements. Every number starts at zero.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.DTOs
{
    [ProtoContract]
    public class MigrationProposalDTO
    {
        public MigrationProposalDTO()
        {
            OriginalGrossAmount = 0m;
            ProposedGrossAmount = 0m;
            ReducedAmount = 0m;
            ReducedPercentage = 0m;
            InvoiceCount = 0;
            ModifiedInvoicedCount = 0;
            // The array starts empty so that a proposal with no replacements is never null.
            Replacements = new MigrationReplacementDTO[0];
        }

        [ProtoMember(1)]
        public decimal OriginalGrossAmount { get; set; }

        [ProtoMember(2)]
        public decimal ProposedGrossAmount { get; set; }

        [ProtoMember(3)]
        public decimal ReducedAmount { get; set; }

        [ProtoMember(4)]
        public decimal ReducedPercentage { get; set; }

        [ProtoMember(5)]
        public int InvoiceCount { get; set; }

        [ProtoMember(6)]
        public int ModifiedInvoicedCount { get; set; }

        [ProtoMember(7)]
        public MigrationReplacementDTO[] Replacements { get; set; }
    }
}
