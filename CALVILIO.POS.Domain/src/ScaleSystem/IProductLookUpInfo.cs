/*
 * Exposes a PLU with its weight and units, a nullable unit price that takes a price-list price and
 * a scale-price flag, and product lookup through IProductRepository.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Domain.ScaleSystem;

public interface IProductLookUpInfo
{
    string PLU { get; }

    decimal GetWeight();

    int GetUnits();

    decimal? GetUnitPrice(decimal? priceListPrice, bool useScalePrice);

    PricedProduct GetProduct(IProductRepository repository, int ticketId);
}
