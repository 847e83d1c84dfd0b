/*
 * Stock row with no constructor, so the numeric fields default to zero and the size and color ids
 * to null.
 */
namespace CALVILIO.POS.Bus.IntegrationServices.DTOs;

public class XmlProductStockDTO
{
	public int WarehouseId { get; set; }
	public int ProductId { get; set; }
	public decimal QuantityInSaleUnit { get; set; }
	public int? SizeId { get; set; }
	public int? ColorId { get; set; }
}
