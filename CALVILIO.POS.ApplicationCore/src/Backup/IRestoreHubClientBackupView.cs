/*
 * Asks the user to confirm a hub client backup restore and returns the answer.
 */
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.Backup
{
    public interface IRestoreHubClientBackupView
    {
        bool ConfirmRestore();
    }
}
