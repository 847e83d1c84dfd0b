/*
 * One line of a stock change being edited: the stocked product, quantity, total cost and lot. The
 * product and lot objects are created up front, so neither starts null.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class StockChangeLineForEditionDTO
{
    public StockChangeLineForEditionDTO()
    {
        Id = 0;
        Product = new StockedProductDTO();
        Quantity = decimal.Zero;
        TotalCostPrice = decimal.Zero;
        Lot = new LotInDocumentDTO();
    }

    public int Id { get; set; }
    public StockedProductDTO Product { get; set; }
    public decimal Quantity { get; set; }
    public decimal TotalCostPrice { get; set; }
    public LotInDocumentDTO Lot { get; set; }
}
