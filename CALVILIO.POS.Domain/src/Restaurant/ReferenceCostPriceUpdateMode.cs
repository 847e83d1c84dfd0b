/*
 * Two modes with fixed numeric values: OnPriceChanged = 0 and Always = 1.
 */
namespace CALVILIO.POS.Domain.Restaurant
{
    public enum ReferenceCostPriceUpdateMode
    {
        OnPriceChanged = 0, Always = 1
    }
}
