/*
 * Links a lot id and lot number to a sale format id, all zero or empty by default.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable

public class SoldLotBySoldProductDTO
{
    public int LotId { get; set; }

    public string LotNumber { get; set; }

    public int SaleFormatId { get; set; }

    public SoldLotBySoldProductDTO()
    {
        LotId = 0;
        LotNumber = "";
        SaleFormatId = 0;
    }
}
