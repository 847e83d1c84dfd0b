/*
 * Holds one purchase line in file form: product id, barcode, description, quantity, unit price and
 * lot number, with zero and empty-string defaults.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseLineInFileDTO
{
    public PurchaseLineInFileDTO()
    {
        this.ProductId = 0;
        this.Barcode = "";
        this.Quantity = decimal.Zero;
        this.UnitPrice = decimal.Zero;
        this.LotNumber = "";
        this.Description = "";
    }

    public int ProductId { get; set; }
    public string Description { get; set; }
    public string Barcode { get; set; }
    public decimal Quantity { get; set; }
    public decimal UnitPrice { get; set; }
    public string LotNumber { get; set; }
}
