/*
 * Presenter behind the server monitor screen. Each method handles one user action, such as
 * configuring the server, data or hub, backups, licensing, modules, support, logs or refreshing
 * state.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ServerCfgApplication.Management.Monitor
{

    public interface IServerMonitorPresenter : IPresenter<Result>
    {
        void ConfigureServer();

        void CreateOrProgamBackup();

        void RestoreBackup();

        void UpdateState();

        void RestartService();

        void ConfigureData();

        void ShowAbout();

        void ShowHelp();

        void ActivateApplicationLicense();

        void LaunchRemoteSupport();

        void ActivateModules();

        void PrepareLogFiles();

        void ConfigureHub();
    }
}
