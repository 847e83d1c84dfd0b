/*
 * Declares the dialog that confirms a backup restore. It shares the restore presenter with the
 * backup list and binds restore options.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.UI.Controls;

namespace CALVILIO.POS.ApplicationCore.Backup
{
	public interface IConfirmBackupRestoreView : Windows.Forms.IView<IRestoreBackupPresenter>
	{
		DialogResult ShowDialog(string backupFile);
		void BindTo(RestoreOptions options);
	}
}
