/*
 * Checks the server module, with no result returned to the caller.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface IServerModuleChecker
    {
        void Check();
    }
}
