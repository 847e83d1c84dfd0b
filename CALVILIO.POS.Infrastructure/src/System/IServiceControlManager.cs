/*
 * Controls operating system services by name. It starts, stops and restarts them, with optional
 * timeouts, and queries their status, start mode and whether they are installed.
 */
using System.ServiceProcess;

namespace CALVILIO.POS.Infrastructure.System
{
    public interface IServiceControlManager
    {
        void StartService(string serviceName);

        void StartService(string serviceName, TimeSpan timeout);

        void StopService(string serviceName);

        void StopService(string serviceName, TimeSpan timeout);

        ServiceControllerStatus GetStatus(string serviceName);

        ServiceStartMode GetStartMode(string serviceName);

        void RestartService(string serviceName, TimeSpan timeout);

        bool IsInstalled(string serviceName);
    }
}
