/*
 * Recipe ingredient row with product id and name, decimal quantity and shrink percentage at 0, and
 * an empty unit name.
 */
namespace CALVILIO.POS.Bus.KDS.DTOs;

public class RecipeItemDetailsDTO
{
	public RecipeItemDetailsDTO()
	{
		ProductId = 0;
		ProductName = "";
		Quantity = 0M;
		ShrinkPercentage = 0M;
		UnitName = string.Empty;
	}

	public string ProductName { get; set; }
	public decimal Quantity { get; set; }
	public decimal ShrinkPercentage { get; set; }
	public string UnitName { get; set; }
	public int ProductId { get; set; }
}
