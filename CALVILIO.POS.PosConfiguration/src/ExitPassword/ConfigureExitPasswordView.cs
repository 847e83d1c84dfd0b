/*
 * A Windows Forms dialog that collects the current, new and confirmation passwords and forwards
 * button and key input to the attached presenter. Each load clears the three boxes and any error,
 * and focus goes to the first enabled password box. The presenter decides whether the input is
 * valid and reports problems back through ShowError.
 */
using System;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.PosConfiguration.Properties;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.PosConfiguration.ExitPassword {
    public partial class ConfigureExitPasswordView : Form, IConfigureExitPasswordView {
        
        /// <summary>
        /// Set by AttachPresenter. Every handler calls through it, so it must be attached before
        /// the form can be used.
        /// </summary>
        IConfigureExitPasswordPresenter presenter;

        public ConfigureExitPasswordView() {
            InitializeComponent();
            ConfigureView();
        }

        void ConfigureView() {
            // Besides the buttons, Escape and Return pressed on the form act as Cancel and OK.
            Configure.TheScreen().And.On(this).Load
                     .Do(() => {
                             lblInvalidPassword.Visible = false;
                             txtPassword.Text = "";
                             txtConfirmPassword.Text = "";
                             txtCurrentPassword.Text = "";
                             // Enabled here reflects AskForCurrentPassword; when that was false,
                             // typing starts in the new-password box.
                             if (txtCurrentPassword.Enabled) txtCurrentPassword.ActivateTextBox();
                             else txtPassword.ActivateTextBox();
                         })
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnKeyboard).Click.Do(ShowKeyboard)
                .And.On(btnOk).Click.Do(Accept)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(this).KeyPress((char)Keys.Escape).Do(Cancel)
                .And.On(this).KeyPress((char)Keys.Return).Do(Accept);
        }

        void Cancel() {
            presenter.Cancel();
        }

        void Accept() {
            // Values are trimmed, so "abc " and "abc" count as equal, both against the current
            // password and between new and confirmation.
            presenter.Change( txtCurrentPassword.Text.Trim(), txtPassword.Text.Trim(), txtConfirmPassword.Text.Trim() );
        }

        void ShowKeyboard() {
            presenter.ShowKeyboard();
        }

        void LocalizeView() {
            Text = Localize.Text(Res.Cfg.CONFIGURE_EXIT_PASSWORD);
            grpSecurity.Text = Localize.Text(Res.Cfg.CONFIGURE_EXIT_PASSWORD_CHANGE_GRP);
            lblPassword.Text = Localize.Text(Res.Cfg.CONFIGURE_EXIT_PASSWORD_NEW_PASSWORD_LBL);
            lblCurrentPassword.Text = Localize.Text(Res.Cfg.CONFIGURE_EXIT_PASSWORD_CURRENT_PASSWORD_LBL);
            lblConfirmPassword.Text = Localize.Text(Res.Cfg.CONFIGURE_EXIT_PASSWORD_CONFIRM_NEW_PASSWORD_LBL);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        public void AttachPresenter(IConfigureExitPasswordPresenter presenter) {
            this.presenter = presenter;
        }

        public void AskForCurrentPassword(bool ask) {
            lblCurrentPassword.Enabled = txtCurrentPassword.Enabled = ask;
        }

        /// <summary>
        /// The message stays visible until the next Load hides it.
        /// </summary>
        public void ShowError(string error) {
            lblInvalidPassword.Visible = true;
            lblInvalidPassword.Text = error;
        }
    }
}
