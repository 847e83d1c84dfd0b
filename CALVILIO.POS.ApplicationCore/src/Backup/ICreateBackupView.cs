/*
 * View for creating backups. The presenter binds the server settings into it and tells it which
 * backup file extension to use.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.UI.Controls;

namespace CALVILIO.POS.ApplicationCore.Backup
{
	public interface ICreateBackupView : Windows.Forms.IView<ICreateBackupPresenter>
	{
		void BindTo(ServerSettings settings);
		void SetBackupFileExtension(string fileExtension);
	}
}
