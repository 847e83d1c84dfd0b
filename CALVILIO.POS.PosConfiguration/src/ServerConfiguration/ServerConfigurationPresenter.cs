/*
 * Runs a modal dialog for editing the terminal's server settings and reports the outcome in
 * Result. Run resets Result to Failure, binds the stored settings and the current server-mode
 * state to the view, and blocks while the dialog is shown. While the dialog is open, Save, Cancel
 * or ConnectTo set Result, show messages or close the dialog. Run returns Result once the dialog
 * closes, so it holds whatever Save or Cancel set last.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ApplicationCore.Keyboard;
using CALVILIO.POS.PosConfiguration.Services;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.ServerConfiguration
{
    public class ServerConfigurationPresenter : IServerConfigurationPresenter
    {
        private readonly IConfigurationFacade facade;
        private readonly IObjectPersister<PosSettings> settingsStore;
        private readonly IServerConfigurationView view;
        private readonly IMessageBoxProvider messageBox;
        private readonly IShowKeyboardPresenter showKeyBoardPresenter;
        private readonly IServerFunctionalityEnabler serverFunctionalityEnabler;
        private readonly ISystemEnvironment environment;

        public ServerConfigurationPresenter(IConfigurationFacade facade,
                IObjectPersister<PosSettings> settingsStore,
                IServerConfigurationView view,
                IMessageBoxProvider messageBox,
                IShowKeyboardPresenter showKeyBoardPresenter,
                IServerFunctionalityEnabler serverFunctionalityEnabler,
                ISystemEnvironment environment)
        {
            this.facade = facade;
            this.environment = environment;
            this.serverFunctionalityEnabler = serverFunctionalityEnabler;
            this.showKeyBoardPresenter = showKeyBoardPresenter;
            this.messageBox = messageBox;
            this.view = view;
            this.settingsStore = settingsStore;
        }

        /// <summary>
        /// Only this class sets Result; callers read it after Run returns, and it stays Completed
        /// only if Save succeeded last.
        /// </summary>
        public Result Result { get; private set; }

        public Result Run()
        {
            // Defaults to failure, so closing the dialog without Save reports Failure.
            Result = Result.Failure();
            try
            {
                view.AttachPresenter(this);
                // The settings load and the server-mode query both run before the dialog opens, so
                // if either throws, the dialog is never shown and the load-error message includes
                // the exception text.
                view.BindTo(settingsStore.Load(), serverFunctionalityEnabler.IsServerFunctionalityEnabled());
                view.ShowOwnedDialog();
            }
            catch (Exception ex)
            {
                messageBox.Show(Localize.Text(Msg.MSG_REMOTE_SERVER_CONFIGURATION_CANNOT_BE_LOADED, ex.Message),
                    Localize.Text(Common.Localization.Res.Common.ERROR), MessageBoxIcon.Warning);
                // Whether attaching, binding or showing fails, Run returns Failure.
                Result = Result.Failure();
            }

            return Result;
        }

        /// <summary>
        /// The checkbox means disable, so the flag is inverted relative to the enabler's state.
        /// </summary>
        private void UpdateServerFunctionalityEnabled(bool disableServerComponents)
        {
            // The state is read before the enabler is called so the check below can compare old
            // and new. For example, enabled (true) with disable checked (true) matches and shows
            // the reset notice; enabled with disable unchecked (false) does not.
            var isServerComponentEnable = serverFunctionalityEnabler.IsServerFunctionalityEnabled();
            if (disableServerComponents)
            {
                serverFunctionalityEnabler.DisableServerFunctionality();
            }
            else
            {
                serverFunctionalityEnabler.EnableServerFunctionality();
            }

            // The message appears only when the mode actually changes: enabled and now disabled,
            // or disabled and now enabled.
            if (isServerComponentEnable == disableServerComponents)
            {
                messageBox.Show(Localize.Text(Msg.MSG_SERVER_MODE_WILL_BE_APPLIED_AFTER_SYSTEM_RESET), Localize.Text(Common.Localization.Res.Common.WARNING), MessageBoxIcon.Information);
            }
        }

        public void Save(PosSettings settings, bool disableServerComponents)
        {
            try
            {
                // Without write access to the application folder the tool tries to restart
                // elevated and saves nothing in this process.
                if (!environment.CanWriteToAppLocation)
                {
                    // This path leaves Result at its earlier value and does not set DialogResult,
                    // so this method does not close the dialog.
                    environment.TryRestartCurrentProcessAsAdmin(Localize.Text(Msg.MSG_USER_CAN_NOT_WRITE_TO_APP_LOCATION));
                    return;
                }

                // Settings are saved before the server mode is changed; if that change throws, the
                // settings stay saved yet Result is Failure.
                settingsStore.Save(settings);
                // The disable flag is passed through unchanged; UpdateServerFunctionalityEnabled
                // does the inversion between the checkbox and the enabler.
                UpdateServerFunctionalityEnabled(disableServerComponents);

                // Setting DialogResult closes the modal dialog.
                view.DialogResult = DialogResult.OK;
                Result = Result.Completed();
            }
            catch (Exception ex)
            {
                // This catch covers both the settings write and the server-mode change. Because
                // DialogResult is not set on this path, the dialog stays open and the user can
                // retry or cancel.
                messageBox.Show(Localize.Text(Msg.MSG_REMOTE_SERVER_CONFIGURATION_CANNOT_BE_SAVED, ex.Message),
                    Localize.Text(Common.Localization.Res.Common.ERROR), MessageBoxIcon.Warning);
                Result = Result.Failure();
            }
        }

        public void Cancel()
        {
            // This closes the dialog the same way Save does, but leaves Result as Failure whatever
            // an earlier Save set.
            view.DialogResult = DialogResult.Cancel;
            Result = Result.Failure();
        }

        public void ShowKeyBoard()
        {
            showKeyBoardPresenter.Run();
        }

        /// <summary>
        /// The URL comes from the caller rather than the saved settings, so an address can be
        /// tested before it is saved.
        /// </summary>
        public void ConnectTo(string busUrl)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                // Fetching the terminal list is used only to test the connection; the result is
                // discarded.
                facade.GetAllPos(busUrl);

                Cursor.Current = Cursors.Default;
                messageBox.Show(Localize.Text(Msg.MSG_CONNECTION_ESTABLISHED), Localize.Text(Common.Localization.Res.Common.WARNING), MessageBoxIcon.Information);
            }
            catch (VersionCompatibilityException ex)
            {
                // A version mismatch shows its own exception message as-is instead of the generic
                // connection error. This catch must come before the general one, or it would never
                // be reached.
                messageBox.Show(ex.Message, Localize.Text(Common.Localization.Res.Common.WARNING), MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                // Any other failure shows the could-not-connect text with the exception message as
                // its argument.
                messageBox.Show(Localize.Text(Msg.MSG_CONNECTION_CANNOT_BE_ESTABLISHED, ex.Message), Localize.Text(Common.Localization.Res.Common.WARNING), MessageBoxIcon.Warning);
            }
        }
    }
}
