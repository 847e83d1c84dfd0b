/*
 * Records that a restore happened in a given mode, then applies the resulting changes while
 * reporting progress.
 */
using CALVILIO.POS.Infrastructure.Backup;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface IPostBackupProcessor
    {
        void MarkAsRestored(RestoreMode mode);

        void ApplyChanges(Action<string> report);
    }
}
