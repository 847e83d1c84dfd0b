/*
 * View that lists the backups available for restore. LoadBackups fills it with BackupInfo entries,
 * BindTo supplies the server settings, and SetBackupFileExtension gives it the compressed-file
 * extension.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.UI.Controls;

namespace CALVILIO.POS.ApplicationCore.Backup
{
	public interface IRestoreBackupView : Windows.Forms.IView<IRestoreBackupPresenter>
	{
		void BindTo(ServerSettings settings);
		void LoadBackups(IList<BackupInfo> backups);
		void SetBackupFileExtension(string compressedFileExtension);
	}
}
