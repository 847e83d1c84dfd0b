/*
 * One preparation line for a kitchen display, tying ticket and line ids to its sale center,
 * location, order, product, add-ins and timing. The constructor fills nested DTOs with fresh
 * instances and arrays with empty ones, so most reference fields start non-null, and Status starts
 * as New.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class PreparationItemDTO
{
	public PreparationItemDTO()
	{
		TicketId = 0;
		TicketLineId = 0;
		SaleCenterName = string.Empty;
		SaleLocationName = string.Empty;
		PreparationNumber = null;
		PreparationOrder = new PreparationOrderDTO();
		SeatNumber = null;
		Guests = null;
		Status = TicketLineStatus.New;
		SaleOrder = new PreparedSaleOrderDTO();
		Quantity = 0;
		Product = new PreparedProductDTO();
		Addins = [];
		RemovedIngredients = [];
		IsMenuItem = false;
		MenuTag = string.Empty;
		UpdatedAt = DateTime.MinValue;
		IsCancelled = false;
		Notes = string.Empty;
		HasRecipe = false;
		ServedAt = null;
		ServedAcceptedAt = null;
	}

	public int TicketId { get; set; }
	public int TicketLineId { get; set; }
	/// <summary>
	/// The constructor does not set FriendlyName, so it starts null unlike the other strings here.
	/// </summary>
	public string FriendlyName { get; set; }
	public string SaleCenterName { get; set; }
	public string SaleLocationName { get; set; }
	public PreparationOrderDTO PreparationOrder { get; set; }
	public int? SeatNumber { get; set; }
	public int? PreparationNumber { get; set; }
	public int? Guests { get; set; }
	public TicketLineStatus Status { get; set; }
	public PreparedSaleOrderDTO SaleOrder { get; set; }
	public PreparedProductDTO Product { get; set; }
	public PreparedProductDTO[] Addins { get; set; }
	
	public string[] RemovedIngredients { get; set; }
	
	public bool IsMenuItem { get; set; }
	public string MenuTag { get; set; }
	/// <summary>
	/// OrderedAt and RequestedAt are not set by the constructor; OrderedAt starts at
	/// DateTime.MinValue and RequestedAt at null.
	/// </summary>
	public DateTime OrderedAt { get; set; }
	public DateTime? RequestedAt { get; set; }
	public DateTime UpdatedAt { get; set; }
	public DateTime? ServedAt { get; set; }
	public DateTime? ServedAcceptedAt { get; set; }
	public decimal Quantity { get; set; }
	public bool IsCancelled { get; set; }
	public string Notes { get; set; }
	/// <summary>
	/// CategorySummary and the two preparation-time fields are left at their default of null.
	/// </summary>
	public string? CategorySummary { get; set; }
	public int? PreparationTimeInMinutes { get; set; }
	public int? PreparationTimeWarningMinutes { get; set; }
	public bool HasRecipe { get; set; }
}
