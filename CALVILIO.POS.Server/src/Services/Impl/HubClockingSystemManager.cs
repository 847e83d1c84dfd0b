/*
 * Implements IClockingSystemManager with Start and Stop methods that take no action, so callers
 * can start and stop it like the other managers.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Licensing;
using log4net;
using CALVILIO.POS.Domain.Repositories;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubClockingSystemManager : IClockingSystemManager
    {
        public void Start()
        {
        }

        public void Stop()
        {
        }
    }
}
