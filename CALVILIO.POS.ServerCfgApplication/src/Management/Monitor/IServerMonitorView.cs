/*
 * Server monitor view that runs and exits the screen, shows a ServerMonitorModel status, and
 * adapts to the installation type.
 */
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.Monitor
{
    public interface IServerMonitorView : IView<IServerMonitorPresenter>
    {
        void Run();

        void Exit();

        void BindTo(ServerMonitorModel model);

        void SetInstallationType(InstallationType installationType);
    }
}
