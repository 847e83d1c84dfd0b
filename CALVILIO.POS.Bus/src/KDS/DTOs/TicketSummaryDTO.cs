/*
 * Ticket summary deriving from AbstractMessage, with TicketId 0, a nullable Location starting null
 * and Items as an empty array.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class TicketSummaryDTO : AbstractMessage
{
	public TicketSummaryDTO()
	{
		TicketId = 0;
		Location = null;
		Items = [];
	}

	public int TicketId { get; set; }
	public TicketLocationDTO? Location { get; set; }
	public TicketSummaryItemDTO[] Items { get; set; }
}
