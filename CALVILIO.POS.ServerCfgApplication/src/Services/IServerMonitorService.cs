/*
 * Gets the current server status as a model for the monitor screen.
 */
using CALVILIO.POS.ServerCfgApplication.Management.Monitor;

namespace CALVILIO.POS.ServerCfgApplication.Services
{

    public interface IServerMonitorService
    {
        ServerMonitorModel GetStatus();
    }
}
