/*
 * Exception for a missing ticket, identified either by numeric id or by global Guid. The
 * identifier not supplied stays 0 or Guid.Empty, and the default message is localized text.
 */
using System;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class TicketNotFoundException : Exception
    {
        public int TicketId { get; }
        public Guid TicketGlobalId { get; }

        public TicketNotFoundException(int ticketId) : this(ticketId, Guid.Empty, string.Format(Text(Msg.MSG_TICKET_DOES_NOT_EXIST)))
        {
        }

        /// <summary>
        /// Used when only the global id is known, so TicketId is 0.
        /// </summary>
        public TicketNotFoundException(Guid ticketGlobalId)
            : this(0, ticketGlobalId, string.Format(Text(Msg.MSG_TICKET_DOES_NOT_EXIST)))
        {
        }

        public TicketNotFoundException(int ticketId, Guid ticketGlobalId, string message) : base(message)
        {
            TicketId = ticketId;
            TicketGlobalId = ticketGlobalId;
        }
    }
}
