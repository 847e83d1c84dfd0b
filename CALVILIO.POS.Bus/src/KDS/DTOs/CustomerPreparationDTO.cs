/*
 * PreparationNumber, OrderType, OrderSerie, OrderNumber and Date start null, while SaleCenterId
 * and TicketId start at 0 and Location as an empty string, so readers must null-check the order
 * fields.
 */
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class CustomerPreparationDTO
{
	public CustomerPreparationDTO()
	{
		PreparationNumber = null;
		SaleCenterId = 0;
		Location = string.Empty;
		OrderType = null;
		OrderSerie = null;
		OrderNumber = null;
		TicketId = 0;
		Date = null;
	}

	public int? PreparationNumber { get; set; }
	public int SaleCenterId { get; set; }
	public string Location { get; set; }
	public SalesOrderType? OrderType { get; set; }
	public string OrderSerie { get; set; }
	public int? OrderNumber { get; set; }
	public int TicketId { get; set; }
	public DateTime? Date { get; set; }
}
