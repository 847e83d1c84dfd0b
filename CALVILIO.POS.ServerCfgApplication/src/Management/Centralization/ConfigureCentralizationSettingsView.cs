/*
 * Dialog for editing the hub connection part of ServerSettings. The presenter supplies settings
 * through BindTo and either receives them back through Save or is told to Cancel. A ScreenBinder
 * moves the token and URL between the text boxes and the model, while the checkbox writes
 * InstallationType straight into the bound model and enables or disables the connection fields.
 */
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ServerCfgApplication.Services;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.POS.ServerCfgApplication.Management.Centralization
{
    public partial class ConfigureCentralizationSettingsView : AdminBaseForm, IConfigureCentralizationSettingsView
    {
        #region Attributes

        private IConfigureCentralizationSettingsPresenter presenter;
        private ScreenBinder<ServerSettings> binder;
        private readonly IErrorProvider errorProvider;
        private readonly ICentralizationSettingsValidator validator;

        #endregion

        #region Construction

        /// <summary>
        /// Reached only through the public constructor, which runs InitializeComponent before
        /// ConfigureView touches the controls.
        /// </summary>
        private ConfigureCentralizationSettingsView()
        {
            InitializeComponent();
        }

        #endregion

        #region Create Params

        /// <summary>
        /// Win32 class style CS_NOCLOSE. OR'd into ClassStyle, it disables the title-bar close
        /// button, leaving the OK and Cancel buttons and the Enter and Escape keys as the ways out.
        /// </summary>
        private const int CP_NOCLOSE_BUTTON = 0x200;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams myCp = base.CreateParams;
                myCp.ClassStyle = myCp.ClassStyle | CP_NOCLOSE_BUTTON;
                return myCp;
            }
        }
        #endregion

        public ConfigureCentralizationSettingsView(IErrorProvider errorProvider, ICentralizationSettingsValidator validator)
            : this()
        {
            this.errorProvider = errorProvider;
            this.validator = validator;

            ConfigureView();
        }

        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION);
            grpModules.Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION_GRP);
            lblHubConnectionToken.Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION_CONNECTION_TOKEN_LBL);
            lblHubUrl.Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION_URL_LBL);
            lblHubInfo.Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION_CLIENT_INFO_LBL);
            chkEnableHubConnection.Text = Localize.Text(Res.Cfg.CONFIGURE_CENTRALIZATION_ENABLE_HUB_CONNECTION_LBL);
            btnOk.Text = Localize.Text(Res.Common.OK_BTN);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
        }

        private void ConfigureView()
        {
            binder = new ScreenBinder<ServerSettings>(errorProvider);

            Configure.TheScreen()
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnOk).Click.Do(With.WaitCursor(Accept))
                .And.On(this).KeyDown(Keys.Escape).Do(Cancel)
                .And.On(this).KeyDown(Keys.Enter).Do(With.WaitCursor(Accept))
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            Configure.The(binder)
                .And.BindProperty(x => x.HubConnectionToken).To(txtHubConnectionToken)
                .And.BindProperty(x => x.HubUrl).To(txtHubUrl)
                .And.ValidateWith(validator);

            // Writes InstallationType onto binder.GetModel() as soon as the box is toggled, not
            // when Accept runs: HubClient when checked, Standalone otherwise.
            chkEnableHubConnection.CheckedChanged += (x, y) =>
            {
                binder.GetModel().InstallationType = chkEnableHubConnection.Checked ? InstallationType.HubClient : InstallationType.Standalone;
                UpdateView();
            };
        }

        /// <summary>
        /// Only the four connection controls follow the checkbox; the group, info label and buttons
        /// stay enabled.
        /// </summary>
        private void UpdateView()
        {
            lblHubConnectionToken.Enabled = chkEnableHubConnection.Checked;
            lblHubUrl.Enabled = chkEnableHubConnection.Checked;
            txtHubConnectionToken.Enabled = chkEnableHubConnection.Checked;
            txtHubUrl.Enabled = chkEnableHubConnection.Checked;
        }

        private void Cancel()
        {
            presenter.Cancel();
        }

        /// <summary>
        /// When UpdateModel returns false, the method returns without calling the presenter. For
        /// any installation type other than HubClient, the token and URL are blanked before saving,
        /// so unchecking the box discards connection data entered earlier.
        /// </summary>
        private void Accept()
        {
            if(!binder.UpdateModel()) return;

            var settings = binder.GetModel();
            if (settings.InstallationType != InstallationType.HubClient)
            {
                settings.HubConnectionToken = "";
                settings.HubUrl = "";
            }

            presenter.Save(binder.GetModel());
        }

        #region IConfigureCentralizationSettingsView Members

        /// <summary>
        /// Must be called before Cancel or Accept run, since both call through this field.
        /// </summary>
        public void AttachPresenter(IConfigureCentralizationSettingsPresenter presenter)
        {
            this.presenter = presenter;
        }

        /// <summary>
        /// Setting Checked raises CheckedChanged only when the value changes. UpdateView is
        /// therefore called explicitly, so the fields are synced even when the checkbox already
        /// matches.
        /// </summary>
        public void BindTo(ServerSettings settings)
        {
            binder.BindTo(settings);
            chkEnableHubConnection.Checked = settings.InstallationType == InstallationType.HubClient;
            UpdateView();
        }

        #endregion
    }
}
