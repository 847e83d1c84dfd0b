/*
 * Applies cost prices to any product that implements IWithCostPrices.
 */
namespace CALVILIO.POS.Domain.Warehouse
{
    public interface ICostPriceCalculator
    {
        void ApplyTo(IWithCostPrices product);
    }
}
