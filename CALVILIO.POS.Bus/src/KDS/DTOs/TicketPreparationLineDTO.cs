/*
 * Groups line ids under one ticket id; LineIds starts empty.
 */
namespace CALVILIO.POS.Bus.KDS.DTOs;

public class TicketPreparationLineDTO
{
	public TicketPreparationLineDTO()
	{
		TicketId = 0;
		LineIds = [];
	}

	public int TicketId { get; set; }
	public int[] LineIds { get; set; }
}
