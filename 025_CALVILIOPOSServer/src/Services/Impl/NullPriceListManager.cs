using CALVILIO.POS.Common.Logging;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Pricing;
using CALVILIO.POS.Server.Backup;
using CALVILIO.POS.Server.NativeClientSynchronization.Printing;
using CALVILIO.POS.Server.Security;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Start and Stop do nothing, so no price list work ever runs.
    /// </summary>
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
