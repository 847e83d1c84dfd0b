/*
 * Carries one business day in FromBusinessDay, which defaults to DateTime.MinValue when the sender
 * leaves it unset.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.TicketMigration.Messages
{
    [ProtoContract]
    public class DeleteMigratedTicketsRequest : AbstractMessage
    {
        public DeleteMigratedTicketsRequest()
        {
            FromBusinessDay = DateTime.MinValue;
        }

        [ProtoMember(1)]
        public DateTime FromBusinessDay { get; set; }
    }
}
