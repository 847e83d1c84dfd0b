/*
 * Wraps an array of price list configuration items, which starts as an empty array.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class PriceListConfigurationDTO
{
    public PriceListConfigurationDTO()
    {
        Items = new PriceListConfigurationItemDTO[0];
    }

    public PriceListConfigurationItemDTO[] Items { get; set; }
}
