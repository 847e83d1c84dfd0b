/*
 * Starts an upgrade from raw updater bytes supplied by the caller.
 */
namespace CALVILIO.POS.Infrastructure.Update
{
    public interface IUpgradeLauncher
    {
        void LaunchUpgrade(byte[] updaterContent);
    }
}
