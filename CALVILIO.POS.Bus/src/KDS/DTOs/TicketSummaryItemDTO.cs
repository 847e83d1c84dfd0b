/*
 * Summary item whose Status starts as ReadyToServe, not New as in PreparationItemDTO, while
 * PreparationOrder and Product are nullable and start null, so callers must check them.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class TicketSummaryItemDTO
{
	public TicketSummaryItemDTO()
	{
		PreparationItemId = 0;
		PreparationOrder = null;
		Quantity = 0;
		Status = TicketLineStatus.ReadyToServe;
		Product = null;
		// Addins starts as an empty array, so it can be iterated without a null check.
		Addins = [];
		Notes = string.Empty;
		IsMenuItem = false;
		MenuTag = string.Empty;
		HasRecipe = false;
	}

	public int PreparationItemId { get; set; }
	public PreparationOrderDTO? PreparationOrder { get; set; }
	public decimal Quantity { get; set; }
	public TicketLineStatus Status { get; set; }
	public PreparedProductDTO? Product { get; set; }
	public PreparedProductDTO[] Addins { get; set; }

	public string Notes { get; set; }
	public bool IsMenuItem { get; set; }
	public string MenuTag { get; set; }
	public bool HasRecipe { get; set; }
}
