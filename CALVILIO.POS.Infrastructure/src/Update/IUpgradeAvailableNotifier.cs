/*
 * Records a pending application upgrade notice, reads it back and clears it.
 */
namespace CALVILIO.POS.Infrastructure.Update
{
    public interface IUpgradeAvailableNotifier
    {
        void Clear();

        void Notify(string version, string changeLog);

        PendingUpgrade GetPendingUpgrade();
    }
}
