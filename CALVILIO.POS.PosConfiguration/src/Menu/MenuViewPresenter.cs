/*
 * Drives the configuration menu. Run attaches the presenter to the view, starts the state manager
 * with it and shows the dialog. Status arrives through the Show* methods, which may be called from
 * any thread and are marshalled onto the view's thread. Opening the POS or server configuration
 * pauses the manager until the nested dialog returns, and Dispose stops it. The reported result is
 * always Completed.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.PosConfiguration.PosConfiguration;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.POS.PosConfiguration.ServerConfiguration;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.Stack.Castle;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Common.System;

namespace CALVILIO.POS.PosConfiguration.Menu {

    public class MenuViewPresenter : IMenuViewPresenter {
        
        readonly IMenuView view;
        readonly IMenuViewStateManager manager;
        readonly IMessageBoxProvider messageBox;
        readonly IObjectPersister<PosSettings> posSettingsStore;

        public MenuViewPresenter(IMenuView view, IMenuViewStateManager manager, IMessageBoxProvider messageBox, IObjectPersister<PosSettings> posSettingsStore) {
            this.view = view;
            this.posSettingsStore = posSettingsStore;
            this.messageBox = messageBox;
            this.manager = manager;
        }

        public Result Result {
            get { return Result.Completed(); }
        }

        /// <summary>
        /// The manager is started before the dialog is shown, so status updates can reach the view
        /// as soon as it appears.
        /// </summary>
        public Result Run() {
            view.AttachPresenter(this);
            manager.Start(this);
            view.ShowOwnedDialog();
            return Result;
        }

        public void UpdateServerApplication() {
            // If the localized server monitor window cannot be brought to the front, the user is
            // told that the update must be applied on the server.
            var serverMonitorApplicationIsOpen = Win32Window.BringToFrontAndRestore(null, Localize.Text(Res.Cfg.SERVER_MONITOR));
            if (!serverMonitorApplicationIsOpen)
                messageBox.Show(Localize.Text(Res.Msg.MSG_UPDATE_MUST_BE_APPLIED_ON_THE_SERVER), Localize.Text(Res.Common.WARNING), MessageBoxIcon.Information);
        }

        public void ShowServerStatus(PosSettings posSettings) {
            RunOnUIThread(() => view.ShowServerStatus(posSettings));
        }

        /// <summary>
        /// Shell execution lets the system's default handler open the URL.
        /// </summary>
        public void LaunchAdmin(string url) {
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        public void LaunchWebPos(string url) {
            Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
        }

        public void ShowPosStatus(string posStatus) {
            RunOnUIThread(() => view.ShowPosStatus(posStatus));
        }

        public void ShowBackupState(BackupStateDTO state) {
            RunOnUIThread(() => view.ShowBackupState(state));
        }

        public void ConfigurePos() {
            PauseManagerWhile(() => IoC.Resolve<IPosConfigurationPresenter>().Run());
        }

        public void ShowLicenseInfo() {
            var env = IoC.Resolve<ISystemEnvironment>();
            // The executable is resolved against the application folder, not the working
            // directory, and gets no arguments.
            IoC.Resolve<IProcessManager>().Run(System.IO.Path.Combine(env.ApplicationLocation, "showlics.exe"), "");
        }

        public void ConfigureServer() {
            PauseManagerWhile(() => {
                                  IoC.Resolve<IServerConfigurationPresenter>().Run();
                                  // Settings are reloaded after the dialog closes, so the menu
                                  // reflects whatever the server dialog left in the store.
                                  var posSettings = posSettingsStore.Load();
                                  RunOnUIThread(() => view.ShowServerStatus(posSettings));
                              });
        }

        void RunOnUIThread(Action action) {
            // BeginInvoke queues the action and returns at once, so callers on other threads do
            // not wait for the view to update.
            if (view.AsForm().InvokeRequired) view.AsForm().BeginInvoke(action);
            else action();
        }

        public void Dispose() {
            manager.Stop();
        }

        void PauseManagerWhile(Action action) {
            manager.Pause();
            action();
            manager.Resume();
        }
        
    }

}
