/*
 * Satisfies ITablePaymentManager with Start and Stop that do nothing, so starting or stopping it
 * has no effect.
 */
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullTablePaymentManager : ITablePaymentManager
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
