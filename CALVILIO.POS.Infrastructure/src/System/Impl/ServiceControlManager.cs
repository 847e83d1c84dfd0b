using System;
using System.Linq;
using System.ServiceProcess;

namespace CALVILIO.POS.Infrastructure.System.Impl
{
	public class ServiceControlManager : IServiceControlManager
	{
	    public void StartService(string serviceName)
	    {
	        StartService(serviceName, TimeSpan.MaxValue);
	    }

	    /// <summary>
	    /// Reads the Start DWORD from the service key in the 32-bit registry view. A missing key
	    /// gives 0, which is ServiceStartMode.Boot. For example, Start=2 maps to Automatic.
	    /// </summary>
	    public ServiceStartMode GetStartMode(string serviceName)
	    {
	        using (var regKey = Registry32.Open(Microsoft.Win32.RegistryHive.LocalMachine, @"SYSTEM\CurrentControlSet\services\" + serviceName))
	        {
	            return (ServiceStartMode) (regKey?.GetValue("Start") ?? 0);
	        }
	    }

	    /// <summary>
	    /// The stop and the start share one timeout budget. For example, with 30 s, a stop that
	    /// takes 12 s leaves 18 s for the start.
	    /// </summary>
	    public void RestartService(string serviceName, TimeSpan timeout)
		{
			var start = Environment.TickCount;
			StopService(serviceName, timeout);
            var elapsed = Environment.TickCount - start;
            if (elapsed > timeout.TotalMilliseconds)
            {
                throw new global::System.ServiceProcess.TimeoutException();
            }

			StartService(serviceName, TimeSpan.FromMilliseconds(timeout.TotalMilliseconds - elapsed));
		}

        public void StartService(string serviceName, TimeSpan timeout)
        {
            var controller = new ServiceController(serviceName);
            // Returns without waiting in any state other than Stopped, including StartPending.
            if (controller.Status != ServiceControllerStatus.Stopped)
            {
                return;
            }

            controller.Start();
            controller.WaitForStatus(ServiceControllerStatus.Running, timeout);
        }

        public void StopService(string serviceName)
        {
            StopService(serviceName, TimeSpan.MaxValue);
        }

        public void StopService(string serviceName, TimeSpan timeout)
        {
            var controller = new ServiceController(serviceName);
            // Returns without waiting in any state other than Running, including StopPending.
            if (controller.Status != ServiceControllerStatus.Running)
            {
                return;
            }

            controller.Stop();
            controller.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
        }

        public ServiceControllerStatus GetStatus(string serviceName)
        {
            var controller = new ServiceController(serviceName);
            return controller.Status;
        }

        public bool IsInstalled(string serviceName)
        {
            // Case-sensitive exact match on the service name, not the display name.
            return ServiceController.GetServices().Any(s => s.ServiceName == serviceName);
        }
    }
}
