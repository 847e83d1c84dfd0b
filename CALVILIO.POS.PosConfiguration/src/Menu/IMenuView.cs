/*
 * Menu window contract: shows POS, server and backup status and exposes its Form so calls can be
 * marshalled onto its UI thread.
 */
using System.Windows.Forms;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.Menu {
    public interface IMenuView : IView<IMenuViewPresenter> {
        void ShowPosStatus(string posStatus);
        void ShowServerStatus(PosSettings settings);
        void ShowBackupState(BackupStateDTO state);
        Form AsForm();
    }
}
