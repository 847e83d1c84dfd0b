/*
 * A WinForms settings dialog over PosSettings. A screen binder ties five settings to their
 * controls, and the buttons and Escape route to the attached presenter. Both Check connection and
 * Save first push the screen into the model and go on only if that succeeds. The client-only
 * checkbox is kept outside the binder and passed to the presenter separately.
 */
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.PosConfiguration.ServerConfiguration {
    /// <summary>
    /// The server this point of sale connects to (address, ports, SSL) and whether this machine is
    /// only a client. A value that does not read as its setting's type is marked with its error and
    /// nothing is saved.
    /// </summary>
    public partial class ServerConfigurationView : Form, IServerConfigurationView {

        /// <summary>
        /// Holds the settings passed to BindTo. UpdateModel writes the controls back into them and
        /// reports whether every value was accepted.
        /// </summary>
        readonly IScreenBinder<PosSettings> binder;
        /// <summary>
        /// This is null until AttachPresenter runs, and the click and key handlers use it without a
        /// check.
        /// </summary>
        IServerConfigurationPresenter presenter;

        public ServerConfigurationView(IErrorProvider errorProvider) {
            InitializeComponent();
            binder = new ScreenBinder<PosSettings>(errorProvider);
            ConfigureView();
        }

        void ConfigureView() {
            // Only the connection fields are bound. chkDisableServerComponents is set by hand in
            // BindTo and read by hand in Save.
            Configure.The(binder)
                     .And.BindProperty(x => x.Server).To(txtServer)
                     .And.BindProperty(x => x.HttpAdminPort).To(txtAdminPort)
                     .And.BindProperty(x => x.EnableHttpAdminSSL).To(chkAdminSSL)
                     .And.BindProperty(x => x.HttpWebPosPort).To(txtWebPosPort)
                     .And.BindProperty(x => x.EnableHttpWebPosSSL).To(chkWebPosSSL);

            // Texts are localized on Load, which replaces the designer's Spanish captions. Escape
            // cancels just like the Cancel button.
            Configure.TheScreen()
                     .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
                     .And.On(this).Load.Do(LocalizeView)
                     .And.On(btnKeyboard).Click.Do(() => presenter.ShowKeyBoard())
                     .And.On(btnCheckConnection).Click.Do(CheckConnection)
                     .And.On(btnSave).Click.Do(Save)
                     .And.On(btnCancel).Click.Do(() => presenter.Cancel())
                     .And.On(this).KeyPress((char)Keys.Escape).Do(() => presenter.Cancel());
        }

        void CheckConnection() {
            // The connection is tried with the values on screen, saved or not.
            if (binder.UpdateModel()) {
                presenter.ConnectTo(binder.GetModel().PosBusUrl);
            }
        }

        void Save() {
            if (binder.UpdateModel()) {
                // The model sent is the bound settings carrying the screen's values, and the
                // second argument is the state of the client-only box.
                presenter.Save(binder.GetModel(), chkDisableServerComponents.Checked);
            }
        }

        void LocalizeView() {
            Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION);
            grpConnection.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_CONNECTION_PARAMS_GRP);
            lblServer.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_SERVER_LBL);
            lblAdminPort.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_ADMIN_PORT_LBL);
            lblWebPosPort.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_WEB_POS_PORT_LBL);
            chkAdminSSL.Text = chkWebPosSSL.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_SSL_LBL);
            btnCheckConnection.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_CHECK_CONNECTION_BTN);
            grpWorkMode.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_WORK_MODE_GRP);
            chkDisableServerComponents.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_DISABLE_SERVER_COMPONENTS_CHK);
            lblWorkModeInfo.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_WORK_MODE_INFO_LBL);
            btnSave.Text = Localize.Text(Res.Cfg.SERVER_CONFIGURATION_SAVE_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        public void AttachPresenter(IServerConfigurationPresenter presenter) {
            this.presenter = presenter;
        }

        public void BindTo(PosSettings settings, bool isServerFunctionalityEnabled) {
            binder.BindTo(settings);
            // The box says "only a client", the opposite of the server functions being enabled.
            chkDisableServerComponents.Checked = !isServerFunctionalityEnabled;
        }
    }
}
