/*
 * Recipe details with product id and name, notes, preparation strings, an optional preparation
 * time and an array of RecipeItemDetailsDTO that starts empty; ImageId is left unset, so it starts
 * as Guid.Empty.
 */
namespace CALVILIO.POS.Bus.KDS.DTOs;

public class RecipeDetailsDTO
{
	public RecipeDetailsDTO()
	{
		ProductId = 0;
		ProductName = "";
		Notes = "";
		Items = new RecipeItemDetailsDTO[0];
		PreparationType = "";
		PreparationOrder = "";
		PreparationTimeInMinutes = null;
	}

	public string ProductName { get; set; }
	public string Notes { get; set; }
	public RecipeItemDetailsDTO[] Items { get; set; }
	public Guid ImageId { get; set; }
	public int ProductId { get; set; }
	public string PreparationType { get; set; }
	public string PreparationOrder { get; set; }
	public int? PreparationTimeInMinutes { get; set; }
}
