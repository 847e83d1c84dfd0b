/*
 * Exception for a ticket that failed to synchronize; it carries the ticket id and a required
 * message.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class TicketSynchronizationException : Exception
    {
        public int TicketId { get; }

        public TicketSynchronizationException(int ticketId, string message) : base(message)
        {
            TicketId = ticketId;
        }
    }
}
