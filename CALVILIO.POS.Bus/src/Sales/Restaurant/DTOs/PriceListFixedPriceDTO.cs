/*
 * Pairs a price list's id and name with an optional fixed price.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class PriceListFixedPriceDTO
{
    public PriceListFixedPriceDTO()
    {
        PriceListId = 0;
        PriceListName = "";
        // Price starts as null, which a caller can tell apart from a price of 0.
        Price = null;
    }

    public int PriceListId { get; set; }
    public string PriceListName { get; set; }
    public decimal? Price { get; set; }
}
