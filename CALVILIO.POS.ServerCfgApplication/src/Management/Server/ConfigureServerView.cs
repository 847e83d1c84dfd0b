/*
 * Edits server settings in one form: the administration and point-of-sale TCP ports with their SSL
 * flags, the default language, and the database connection. Two screen binders, one for
 * ServerSettings and one for HibernateSettings, copy values between controls and models, while the
 * presenter supplies models through the BindTo methods and receives edited ones through Save and
 * CheckConnection. Construct the form with an error provider so that ConfigureView builds the
 * binders and wires the events. Call AttachPresenter before any key or button handler runs, and
 * call the BindTo methods before saving.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Linq.Expressions;
using System.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using log4net;
using Microsoft.Data.Sql;

using class_Localize  = CALVILIO.POS.Common.Localization.Localize;
using class_Res_Cfg   = CALVILIO.POS.Common.Localization.Res.Cfg;
using class_Res_Common = CALVILIO.POS.Common.Localization.Res.Common;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ServerCfgApplication.Management.Server
{
    /// <summary>
    /// View definition about the configuration of the server.
    /// </summary>
    public partial class ConfigureServerView : Form, IConfigureServerView
    {
        /// <summary>
        /// Handed to both binders so validation failures show on their controls; assigned only by
        /// the constructor that takes it.
        /// </summary>
        private readonly IErrorProvider errorProvider;

        /// <summary>
        /// Created in ConfigureView, so it stays null if only the parameterless constructor runs.
        /// </summary>
        private IScreenBinder<HibernateSettings> hibernateSettingsBinder;

        private IScreenBinder<ServerSettings> serverSettingsBinder;

        /// <summary>
        /// Set by AttachPresenter and dereferenced by every cancel, save and connection-check
        /// handler.
        /// </summary>
        private IConfigureServerPresenter presenter;

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public ConfigureServerView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="errorProvider">The application error provider.</param>
        public ConfigureServerView(IErrorProvider errorProvider)
            : this()
        {
            // Must be assigned before ConfigureView, because the binders are constructed with this
            // provider.
            this.errorProvider = errorProvider;
            ConfigureView();
        }

        /// <summary>
        /// Runs on the form's Load event, as wired in ConfigureView, so the localized texts replace
        /// the designer texts before the form is first shown.
        /// </summary>
        private void LocalizeView()
        {
            // Text
            Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER);

            // Groups
            grpAdmin.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_CENTRALIZATION_GRP);
            grpPos.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_POS_GRP);
            grpDatabase.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_GRP);

            // Labels

            lblDbServer.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_SERVER_LBL);

            lblDbName.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_NAME_LBL);
            lblAuthenticationMode.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_AUTH_MODE_LBL);

            lblHubInfo.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_CENTRALIZATION_HUB_INFO_LBL);
            lblHubPort.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_CENTRALIZATION_TPC_PORT_LBL);
            lblPosInfo.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_POS_INFO_LBL);
            lblPosPort.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_POS_TPC_PORT_LBL);

            chkEnableHubHttpServerSSL.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_CENTRALIZATION_SSL_LBL);

            rbtIntegratedSecurity.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_INTEGRATED_SECURITY_LBL);
            rbtSqlServerSecurity.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_SQL_SERVER_AUTH_LBL);

            lblUser.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_USER_LBL);
            lblPassword.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_PASSWORD_LBL);
            lblDbInfo.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_DB_INFO_LBL);

            // Buttons
            btnCreate.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_CREATE_DB_BTN);
            btnCheckConnection.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_CHECK_CONNECTION_BTN);

            //DefaultLanguage
            lblLanguage.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_LANGUAGE_LBL);
            grpLanguage.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_LANGUAGE_GRP);
            lblLanguageInfo.Text = class_Localize.Text(class_Res_Cfg.CONFIGURE_SERVER_LANGUAGE_INFO_LBL);

            // Botones
            btnAccept.Text = class_Localize.Text(class_Res_Common.OK_BTN);
            btnCancel.Text = class_Localize.Text(class_Res_Common.CANCEL_BTN);
        }

        private void ConfigureView()
        {
            // Each binder owns one model type, so saving needs both to update successfully, while
            // a connection check needs only the Hibernate one.
            hibernateSettingsBinder = new ScreenBinder<HibernateSettings>(errorProvider);
            serverSettingsBinder = new ScreenBinder<ServerSettings>(errorProvider);

            // Server settings are bound through expressions, so renaming those properties is
            // checked at compile time. The Hibernate bindings below use string names, which are
            // not checked.
            Configure
                .The(serverSettingsBinder)
                    .And.BindProperty(x => x.HttpAdminPort)
                    .To(txtHttpHubPort)
                    .And.BindProperty(x => x.HttpPort)
                    .To(txtPosPort)
                    .And.BindProperty(x => x.EnableHttpAdminSSL)
                    .To(chkEnableHubHttpServerSSL)
                    .And.BindProperty(x => x.EnableHttpServerSSL)
                    .To(chkEnablePosSSL);

            // IntegratedSecurity maps to the radio pair: true selects rbtIntegratedSecurity and
            // false selects rbtSqlServerSecurity.
            Configure
                .The(hibernateSettingsBinder)
                    .And.BindProperty("Server")
                    .ToTextOf(cmbServer)
                    .And.BindProperty("User")
                    .To(txtUser)
                    .And.BindProperty("Password")
                    .To(txtPassword)
                    .And.BindProperty("DBName")
                    .To(txtDBName)
                    .And.BindProperty("IntegratedSecurity")
                    .ToRadioButtons()
                    .RadioButton(rbtIntegratedSecurity)
                    .Is(true)
                    .RadioButton(rbtSqlServerSecurity)
                    .Is(false);

            Configure
                .TheScreen()
                .And.On(this)
                .Load.Do(LocalizeView)
                .And.On(this)
                .KeyPress('\u001B').Do(() => presenter.Cancel())
                .And.On(this)
                .KeyPress('\r').Do(With.WaitCursor(SaveChanges))
                .And.On(btnAccept)
                .Click.Do(With.WaitCursor(SaveChanges))
                .And.On(btnCancel)
                .Click.Do(() => presenter.Cancel())
                .And.On(btnCheckConnection)
                .Click.Do(With.WaitCursor(CheckConnection))
                .And.On(btnCreate)
                .Click.Do(With.WaitCursor(CheckConnection))
                .And.The(this)
                .HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon);

            // Only this radio is subscribed. The two radios share a group and exclude each other,
            // so toggling either one changes this one's Checked state and raises the event.
            rbtSqlServerSecurity.CheckedChanged += OnSecurityModeChanged;
        }

        private void SaveChanges()
        {
            // The && short-circuits, so if the Hibernate binder fails, the server binder is not
            // updated and its errors appear only after the first set passes. Save is called only
            // when both binders succeed.
            if (hibernateSettingsBinder.UpdateModel() && serverSettingsBinder.UpdateModel())
            {
                // The casted SelectedItem is null when no language is selected.
                presenter.Save(
                    hibernateSettingsBinder.GetModel(),
                    serverSettingsBinder.GetModel(),
                    (string)cmbLanguage.SelectedItem
                );
            }
        }

        private void OnSecurityModeChanged(object sender, EventArgs e)
        {

            // The chained assignment gives all four controls the same value. Choosing Windows
            // authentication makes Checked false and hides the user and password fields.
            txtUser.Visible = txtPassword.Visible = lblPassword.Visible = lblUser.Visible = rbtSqlServerSecurity.Checked;

        }

        private void CheckConnection()
        {
            // Validates only the database fields, so invalid port values do not block a connection
            // check.
            if (hibernateSettingsBinder.UpdateModel())
            {
                presenter.CheckConnection(hibernateSettingsBinder.GetModel());
            }
        }

        /// <summary>
        /// Network enumeration can be slow, so the wait cursor covers the whole call. The result
        /// fills cmbServer.
        /// </summary>
        private string[] GetSqlServerInstances()
        {
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The enumerator returns one row per discovered instance, with ServerName and
                // InstanceName columns.
                System.Data.DataTable dataTable = SqlDataSourceEnumerator.Instance.GetDataSources();

                var instances = new List<string>();

                foreach (System.Data.DataRow row in dataTable.Rows)
                {
                    string servername = row["ServerName"].ToString();
                    string instancename = row["InstanceName"].ToString();

                    string serverName = servername;
                    // ServerName "SRV1" with InstanceName "SQLEXPRESS" gives "SRV1\SQLEXPRESS". An
                    // empty instance name gives "SRV1" alone, because a DBNull cell turns into an
                    // empty string.
                    if (!string.IsNullOrEmpty(instancename))
                    {
                        serverName += "\\" + instancename;
                    }

                    instances.Add(serverName);
                }

                return instances.ToArray();
            }
            catch (Exception ex)
            {
                // On failure the list is left empty. cmbServer keeps the designer's editable
                // drop-down style, so a server name can still be typed.
                log.Warn("No se han podido obtener las instancias de SQL Server", ex);
                return new string[] { };
            }
            finally
            {
                // Runs on both success and failure, so the cursor is always restored.
                Cursor.Current = Cursors.Default;
            }
        }

        readonly ILog log = LogManager.GetLogger(typeof(ConfigureServerView));

        #region IConfigureServerView members

        /// <summary>
        /// Binds the view with the specified model.
        /// </summary>
        /// <param name="hibernateSettings">Hibernate settings</param>
        public void BindTo(HibernateSettings hibernateSettings)
        {
            hibernateSettingsBinder.BindTo(hibernateSettings);

            cmbServer.Items.Clear();
            cmbServer.Items.AddRange(GetSqlServerInstances());

            // CheckedChanged fires only when the value changes, so this direct call makes field
            // visibility match the value that was just loaded.
            OnSecurityModeChanged(null, EventArgs.Empty);
        }

        public void BindTo(string defaultLanguage, string[] availableLanguages)
        {
            // The data source must be set first, because SelectedItem can only pick an entry that
            // is already in the list.
            cmbLanguage.DataSource = availableLanguages;
            cmbLanguage.SelectedItem = defaultLanguage;
        }

        /// <summary>
        /// Whether or not to enable the webPos configuration.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool EnableWebPosConfiguration
        {
            // Write-only setter. Hiding the group does not unbind its controls, so their port and
            // SSL values are still written to ServerSettings on save.
            set { grpPos.Visible = value; }
        }

        public void BindTo(ServerSettings serverSettings)
        {
            serverSettingsBinder.BindTo(serverSettings);
        }

        /// <summary>
        /// Attaches the given presenter with this view.
        /// </summary>
        /// <param name="presenter">The presenter to attach.</param>
        public void AttachPresenter(IConfigureServerPresenter presenter)
        {
            // Handlers read this field when they fire, so it must be set before the user can
            // interact with the form.
            this.presenter = presenter;
        }

        #endregion
    }
}
