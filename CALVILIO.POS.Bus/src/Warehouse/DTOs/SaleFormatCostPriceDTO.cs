/*
 * Pairs a sale format id with its cost price, both zero by default.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class SaleFormatCostPriceDTO
{
    public SaleFormatCostPriceDTO()
    {
        SaleFormatId = 0;
        CostPrice = decimal.Zero;
    }

    public int SaleFormatId { get; set; }
    public decimal CostPrice { get; set; }
}
