/*
 * Drives a dialog that registers a user account with a remote web service. Execute attaches the
 * presenter to the view, binds the context user and shows the view as an owned dialog.
 * RegisterUser encrypts the email and password into a Base64 payload and sends it to the service
 * URL read from stored server settings. It closes the dialog with OK on a created or updated
 * result. Close marks the result failed and cancels, and ResetPassword opens the password-reset
 * page through the process manager.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Crypto;
using CALVILIO.POS.Infrastructure.Proxies;
using log4net;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Infrastructure.System;
using CommonRes = CALVILIO.POS.Common.Localization.Res.Common;

namespace CALVILIO.POS.ServerCfgApplication.Management.Modules
{
    using RegistrationResult = CALVILIO.POS.Infrastructure.Proxies.RegistrationResult;

    public class EditMyAgoraUserPresenter : PresenterWithContext<MyAgoraUser>, IEditMyAgoraUserPresenter
    {
        private readonly IAgoraCryptoServiceProvider cryptoProvider;
        private readonly IObjectPersister<ServerSettings> serverSettingsStore;
        private readonly IEditMyAgoraUserView view;
        private readonly IProcessManager processManager;
        private readonly ILog logger;

        public EditMyAgoraUserPresenter(IAgoraCryptoServiceProvider cryptoProvider, IEditMyAgoraUserView view,
                                        IObjectPersister<ServerSettings> serverSettingsStore, IProcessManager processManager, ILog logger)
        {
            this.cryptoProvider = cryptoProvider;
            this.logger = logger;
            this.processManager = processManager;
            this.serverSettingsStore = serverSettingsStore;
            this.view = view;
        }

        public override void Execute()
        {
            // Attaching and binding come before ShowOwnedDialog, so the view already holds the
            // presenter and the user data when it appears.
            view.AttachPresenter(this);
            view.BindTo(Context);
            ShowOwnedDialog(view);
        }

        public void Close()
        {
            // The result is set to failed before cancelling, so the caller sees a failure when the
            // user backs out.
            SetFailed();
            view.DialogResult = DialogResult.Cancel;
        }

        public void ResetPassword()
        {
            try
            {
                // A failure to open the page is shown to the user and logged, never rethrown.
                processManager.Run("http://accounts.vendor.example/password/send/");
            }
            catch (Exception ex)
            {
                MessageBox.Show(Localize.Text(Msg.MSG_CANNOT_OPEN_RESET_PASSWORD_WEB_PAGE), Localize.Text(CommonRes.WARNING), MessageBoxIcon.Asterisk);
                logger.Error("No se ha podido abrir http://accounts.vendor.example/password/send/ para resetear el password", ex);
            }
        }

        public void RegisterUser(MyAgoraUser model)
        {
            try
            {
                // Only the encrypted Base64 form of the credentials is handed to the proxy.
                var encryptedUser = cryptoProvider.EncryptXmlToBase64(new UserRegistration {Email = model.Email, Password = model.Password});
                // Settings are loaded again on every call, so a changed service URL is used
                // without reopening the dialog.
                var proxy = new MyAgoraWebServiceProxy(serverSettingsStore.Load().MyAgoraServiceUrl);
                var status = proxy.RegisterUser(encryptedUser);

                // UserCreated shows a confirmation and then completes. UserUpdated completes
                // silently. InvalidPassword only warns and leaves the dialog open for another try.
                // Any other status does nothing.
                if (status == RegistrationResult.UserCreated)
                {
                    MessageBox.Show(Localize.Text(Msg.MSG_MY_AGORA_USER_CREATED_SUCCESSFULLY), Localize.Text(CommonRes.WARNING), MessageBoxIcon.Warning);
                }
                if (status == RegistrationResult.InvalidPassword)
                {
                    MessageBox.Show(Localize.Text(Msg.MSG_MY_AGORA_USER_ACCOUNT_ALREADY_EXISTS_BUT_PASSWORD_IS_INVALID, model.Email), Localize.Text(CommonRes.WARNING), MessageBoxIcon.Warning);
                }
                if (status.IsIn(RegistrationResult.UserCreated, RegistrationResult.UserUpdated))
                {
                    SetCompleted();
                    view.DialogResult = DialogResult.OK;
                }
            }
            catch (Exception ex)
            {
                // Exceptions from encryption, settings loading or the service call end up here.
                // The dialog stays open and the result is unchanged.
                MessageBox.Show(Localize.Text(Msg.MSG_MY_AGORA_CONNECTION_COULD_NOT_BE_ESTABLISHED, ex.Message), Localize.Text(CommonRes.WARNING), MessageBoxIcon.Warning);
                logger.Error("No se ha podido registrar el usuario en MyAgora", ex);
            }
        }
    }
}
