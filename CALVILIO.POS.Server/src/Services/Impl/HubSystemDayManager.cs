/*
 * Implements the system-day manager contract with Start and Stop methods that do nothing, so no
 * timer runs and no day is closed automatically.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubSystemDayManager : ISystemDayManager
    {
        public void Start()
        {

        }

        public void Stop()
        {

        }
    }
}
