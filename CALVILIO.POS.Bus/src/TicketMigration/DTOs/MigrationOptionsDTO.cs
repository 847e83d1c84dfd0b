/*
 * Carries the settings for a ticket migration as a protobuf contract, and the same object travels
 * in the create, update and proposal messages. The constructor sets every property, so a new
 * instance has zero amounts and counts, no selected ids and DateTime.MinValue dates.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.DTOs
{
    [ProtoContract]
    public class MigrationOptionsDTO
    {
        public MigrationOptionsDTO()
        {
            LastDayToMigrate = DateTime.MinValue;
            FirstDayToMigrate = DateTime.MinValue;
            OriginalGrossAmount = 0;
            DesiredGrossAmount = 0;
            ReducedAmount = 0;
            ReducedPercentage = 0;
            ReplaceWithAmountsFromTo = 0;
            ReplaceWithAmountUpTo = 0;
            NumberOfInvoicesToMigrate = 0;
            // This is the only flag that starts true, so a default instance asks for not-printed
            // invoices only.
            UseOnlyNotPrintedInvoices = true;
            UseInvoicesWithCustomer = false;
            // The array starts empty rather than null, so readers can iterate it without a null
            // check.
            InvoicesIdToModify = new int[0];
            ModifyOnlySelectedIds = false;
        }

        /// <summary>
        /// The ProtoMember numbers are the wire keys. They must stay fixed, because renumbering
        /// breaks messages exchanged with peers that use the current numbers.
        /// </summary>
        [ProtoMember(1)]
        public DateTime LastDayToMigrate { get; set; }

        [ProtoMember(2)]
        public DateTime FirstDayToMigrate { get; set; }

        [ProtoMember(3)]
        public int NumberOfInvoicesToMigrate { get; set; }

        [ProtoMember(4)]
        public decimal OriginalGrossAmount { get; set; }

        [ProtoMember(5)]
        public decimal DesiredGrossAmount { get; set; }

        [ProtoMember(6)]
        public decimal ReducedAmount { get; set; }

        [ProtoMember(7)]
        public decimal ReducedPercentage { get; set; }

        [ProtoMember(8)]
        public decimal ReplaceWithAmountsFromTo { get; set; }

        [ProtoMember(9)]
        public decimal ReplaceWithAmountUpTo { get; set; }

        [ProtoMember(10)]
        public bool UseOnlyNotPrintedInvoices { get; set; }

        [ProtoMember(11)]
        public bool UseInvoicesWithCustomer { get; set; }

        [ProtoMember(12)]
        public int[] InvoicesIdToModify { get; set; }

        [ProtoMember(13)]
        public bool ModifyOnlySelectedIds { get; set; }
    }
}
