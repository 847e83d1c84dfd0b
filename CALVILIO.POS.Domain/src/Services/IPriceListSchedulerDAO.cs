/*
 * Loads and saves a PriceListScheduler; Load takes no key or filter.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services;

public interface IPriceListSchedulerDAO
{
    PriceListScheduler Load();

    void Save(PriceListScheduler scheduler);
}
