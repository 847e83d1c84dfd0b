/*
 * Implements IIndependentMessagesRegistryManager with Start and Stop methods that take no action.
 */
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class IndependentMessagesRegistryManager : IIndependentMessagesRegistryManager
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }
    }

}
