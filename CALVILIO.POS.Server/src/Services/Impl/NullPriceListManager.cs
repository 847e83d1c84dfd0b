/*
 * Satisfies IPriceListManager with Start and Stop that both do nothing, so no price list work
 * runs.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullPriceListManager : IPriceListManager
    {
        public void Start()
        {
            // do nothing
        }

        public void Stop()
        {
            // do nothing
        }
    }
}
