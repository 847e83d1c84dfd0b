/*
 * Reports a line added to a ticket, with the quantity added and flags describing how the addition
 * happened.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
	public class TicketLineAddedEvent : DomainEvent
	{
		public Ticket Ticket { get; private set; }
		public bool CompactLines { get; private set; }
		public TicketLine TicketLine { get; private set; }
		public decimal AddedQuantity { get; private set; }

		public bool IsNewLine { get; private set; }
		public bool IsLineFromOtherTicket { get; private set; }

		/// <summary>
		/// The parameter order differs from the property order: isNewLine comes before
		/// addedQuantity, and compactLines comes last, so positional arguments must follow this
		/// list.
		/// </summary>
		public TicketLineAddedEvent(Ticket ticket, TicketLine ticketLine, bool isNewLine,
			decimal addedQuantity, bool isLineFromOtherTicket, bool compactLines)
		{
			this.IsNewLine = isNewLine;
			this.IsLineFromOtherTicket = isLineFromOtherTicket;
			this.TicketLine = ticketLine;
			this.Ticket = ticket;
			this.AddedQuantity = addedQuantity;
			this.CompactLines = compactLines;
		}

	}
}
