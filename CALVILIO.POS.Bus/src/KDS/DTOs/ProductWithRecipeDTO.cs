/*
 * Product with recipe data where preparation order and type are plain strings, empty by default;
 * ImageId is not set and starts as Guid.Empty.
 */
namespace CALVILIO.POS.Bus.KDS.DTOs;

public class ProductWithRecipeDTO
{
	public ProductWithRecipeDTO()
	{
		Id = 0;
		Name = "";
		SaleFormatId = 0;
		PreparationOrder = "";
		PreparationTimeInMinutes = null;
		PreparationType = "";
	}

	public int Id { get; set; }
	public string Name { get; set; }
	public int SaleFormatId { get; set; }
	public string PreparationOrder { get; set; }
	public string PreparationType { get; set; }
	public int? PreparationTimeInMinutes { get; set; }
	public Guid ImageId { get; set; }
}
