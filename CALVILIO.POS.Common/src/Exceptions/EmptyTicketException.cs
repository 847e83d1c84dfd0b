/*
 * Exception carrying the id of a ticket that has no content. Its default message is localized
 * text.
 */
using System;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class EmptyTicketException : Exception
    {
        public int TicketId { get; }

        /// <summary>
        /// Calls the base constructor directly rather than chaining to the two-argument
        /// constructor. Both set TicketId the same way.
        /// </summary>
        public EmptyTicketException(int ticketId) : base(Text(Msg.MSG_TICKET_IS_EMPTY))
        {
            TicketId = ticketId;
        }

        public EmptyTicketException(int ticketId, string message) : base(message)
        {
            TicketId = ticketId;
        }
    }
}
