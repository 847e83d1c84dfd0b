/*
 * Checks a connection string and returns the outcome as a CheckConnectionResult.
 */
using CALVILIO.POS.ServerCfgApplication.Management.Server;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface IConnectionChecker
    {
        CheckConnectionResult Check(string connectionString);
    }
}
