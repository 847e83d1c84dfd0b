/*
 * Implements the update manager contract with Start and Stop methods that do nothing, so starting
 * or stopping this service creates no background work and keeps no state.
 */
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Hub;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class HubClientCALVILIOUpdateManager : IIGTUpdateManager
    {

        public void Start()
        {
            
        }

        public void Stop()
        {
            
        }
    }
}
