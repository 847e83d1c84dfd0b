/*
 * Exception carrying the id of a ticket that can no longer be changed. Its default message is
 * localized text.
 */
using System;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class FrozenTicketException : Exception
    {
        public int TicketId { get; }

        public FrozenTicketException(int ticketId) : this(ticketId, Text(Msg.MSG_FROZEN_TICKET))
        {
        }

        public FrozenTicketException(int ticketId, string message) : base(message)
        {
            TicketId = ticketId;
        }
    }
}
