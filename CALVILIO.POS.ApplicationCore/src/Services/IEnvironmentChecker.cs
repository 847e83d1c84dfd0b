/*
 * Startup checks that each report success as a bool: server state, container configuration and
 * device initialization.
 */
using CALVILIO.POS.ApplicationCore.Backup;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.ApplicationCore.Services
{
    public interface IEnvironmentChecker
    {
        bool CheckServerState();
        bool CheckContainerConfiguration();
        bool InitializeDevices();
    }

}
