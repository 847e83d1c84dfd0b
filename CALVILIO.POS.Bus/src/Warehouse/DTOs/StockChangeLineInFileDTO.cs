/*
 * A stock change line with a product id, barcode, description, quantity and lot number. Strings
 * start empty and numbers start at zero.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockChangeLineInFileDTO
{
    public StockChangeLineInFileDTO()
    {
        ProductId = 0;
        Barcode = string.Empty;
        Quantity = decimal.Zero;
        LotNumber = string.Empty;
        Description = string.Empty;
    }

    public int ProductId { get; set; }
    public string Description { get; set; }
    public string Barcode { get; set; }
    public decimal Quantity { get; set; }
    public string LotNumber { get; set; }
}
