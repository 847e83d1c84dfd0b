/*
 * Builds cost-price calculators either from one product's per-warehouse prices or from a single
 * global cost price.
 */
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Factories
{
    public interface ICostPriceCalculatorFactory
	{
        ICostPriceCalculator CreateByWarehouse(IWithCostPrices product, params CostPriceByWarehouse[] prices);
        ICostPriceCalculator CreateGlobal(decimal costPrice);
    }
}
