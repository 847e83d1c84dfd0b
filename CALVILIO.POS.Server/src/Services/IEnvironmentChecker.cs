/*
 * Checks the initial environment, reporting messages through a callback, and checks bus
 * connectivity separately.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Infrastructure;
    using System;

    public interface IEnvironmentChecker
    {
        void CheckInitialEnvironment(Action<string> report);
        void CheckBusConnectivity();
    }
}
