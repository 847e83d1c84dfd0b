/*
 * Implements the auto-prepare manager contract with Start and Stop doing nothing.
 */
namespace CALVILIO.POS.Server.Services.Impl;

public class HubSalesOrderAutoPrepareManager : ISalesOrderAutoPrepareManager
{
    public void Start()
    {
    }

    public void Stop()
    {
    }
}
