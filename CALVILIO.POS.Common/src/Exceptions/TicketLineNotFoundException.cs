/*
 * Exception for a missing ticket line, identified either by its numeric id or by its global Guid.
 * Whichever identifier is not supplied stays 0 or Guid.Empty.
 */
using System;

namespace CALVILIO.POS.Common.Exceptions
{
    public class TicketLineNotFoundException : Exception
    {
        public int TicketId { get; }
        public int TicketLineId { get; }
        public Guid TicketLineGlobalId { get; }

        /// <summary>
        /// Used when only the global id is known, so TicketLineId is 0. Both short constructors
        /// share the same fixed Spanish message.
        /// </summary>
        public TicketLineNotFoundException(int ticketId, Guid ticketLineGlobalId)
            : this(ticketId, 0, ticketLineGlobalId, "La línea ya no existe.")
        {
        }

        public TicketLineNotFoundException(int ticketId, int ticketLineId)
            : this(ticketId, ticketLineId, Guid.Empty,"La línea ya no existe.")
        {
        }

        public TicketLineNotFoundException(int ticketId, int ticketLineId, Guid lineGlobalId, string message)
            : base(message)
        {
            this.TicketId = ticketId;
            this.TicketLineId = ticketLineId;
            this.TicketLineGlobalId = lineGlobalId;
        }
    }
}
