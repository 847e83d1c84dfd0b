/*
 * Exception reporting that a ticket line's status no longer allows the requested operation. It
 * keeps both the line id and the status it was found in.
 */
using System;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using static CALVILIO.POS.Common.Localization.Localize;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Common.Exceptions
{
    public class InvalidTicketLineStateException : Exception
    {
        public TicketLineStatus LineStatus { get; }
        public int LineId { get; }

        /// <summary>
        /// The status's GetDescription text is passed to Text as an argument to the localized
        /// message, so the message names the status the line was found in.
        /// </summary>
        public InvalidTicketLineStateException(int ticketLineId, TicketLineStatus status)
            : this(ticketLineId, status, Text(Msg.MSG_LINE_HAS_BEEN_MODIFIED_BY_ANOTHER_USER, status.GetDescription()))
        {
        }

        public InvalidTicketLineStateException(int ticketLineId, TicketLineStatus status, string message)
            : base(message)
        {
            LineId = ticketLineId;
            LineStatus = status;
        }
    }
}
