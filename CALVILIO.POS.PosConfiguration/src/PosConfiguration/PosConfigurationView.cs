/*
 * Runs the dialog that assigns this machine to a point of sale and sets its language, skin and
 * exit password. The constructor builds a typed grid inside the designer's pnlDataGrid and wires
 * every event. BindTo then fills the controls from a PosConfigurationModel, and each later user
 * choice is written straight into that same model. Save, cancel, compatibility and password
 * actions only forward to the presenter, so AttachPresenter and BindTo must both have run before
 * any handler fires.
 */
namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using Windows.Forms;
    using Common.Localization;
    using UI.SkinnableControls;
    using ApplicationCore.UI.Controls;
    using CALVILIO.POS.PosConfiguration.Properties;

    public partial class PosConfigurationView : Form, IPosConfigurationView
    {
        /// <summary>
        /// Built in code, not by the designer, and docked to fill pnlDataGrid.
        /// </summary>
        private readonly Windows.Forms.DataGridView<Bus.SystemManagement.DTOs.PosInListDTO> dgvList;
        private IPosConfigurationPresenter presenter;
        private PosConfigurationModel model;

        public PosConfigurationView()
        {
            // Must run first: pnlDataGrid has to exist before the grid is added to it.
            InitializeComponent();

            dgvList = new Windows.Forms.DataGridView<Bus.SystemManagement.DTOs.PosInListDTO>
            {
                Dock = DockStyle.Fill
            };

            pnlDataGrid.Controls.Add(dgvList);
            // Runs after the grid is created, because it configures dgvList's columns and events.
            ConfigureView();
        }

        private void ConfigureView()
        {
            // Load runs two handlers: localization, then the skin-name label. Escape cancels and
            // Enter saves, the same as the buttons.
            Windows.Forms.Configuration.Configure.TheScreen()
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
                .And.On(this).Load.Do(LocalizeView)
                .And.On(btnSave).Click.Do(SaveConfiguration)
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(lnkLanguage).Click.Do(BringMonitorToFront)
                .And.On(lnkCompatibilityOptions).Click.Do(SetCompatibilityOptions)
                .And.On(btnConfigurePassword).Click.Do(ConfigureExitPassword)
                .And.On(this).KeyPress((char)Keys.Escape).Do(Cancel)
                .And.On(this).KeyPress((char)Keys.Enter).Do(SaveConfiguration)
                .And.On(this).Load.Do(() => { lblSkinName.Text = SkinManager.GetSelectedSkinName(); });

            // The combo holds only skin names, so the name is mapped back to a SkinInfo with
            // First, which throws if no skin has that name. This handler stays attached during
            // BindTo, so it reads model while the combo is being filled.
            cmbSkins.SelectedValueChanged += (x, y) =>
            {
                model.SetDefaultSkin(model.AvailableSkins.First(skin => skin.Name == cmbSkins.Text));
                pctSkin.Image = model.DefaultSkin.Preview;
            };

            // Activating a row saves, exactly as the OK button does.
            Windows.Forms.Configuration.Configure
                .The(dgvList)
                .And.AddColumn(x => Localize.Text(Res.Cfg.POS_CONFIGURATION_ID_CLM)).BoundTo(nameof(Bus.SystemManagement.DTOs.PosInListDTO.Id)).WithMinimumWidth(45)
                .And.AddColumn(x => Localize.Text(Res.Cfg.POS_CONFIGURATION_NAME_CLM)).BoundTo(nameof(Bus.SystemManagement.DTOs.PosInListDTO.Name)).WithMinimumWidth(150)
                .And.KeepSelectedItemAfterRefresh()
                .And.OnItemActivated.Do(SaveConfiguration);

            cmbLanguage.SelectedIndexChanged += SelectDefaultLanguage;

            dgvList.SelectedItemChanged += SelectPos;

            dgvList.DisableHeaderStyles();
        }

        private void BringMonitorToFront()
        {
            // Finds the monitor window by its localized title text.
            Infrastructure.System.Win32Window.BringToFrontAndRestore(null, Localize.Text(Res.Cfg.SERVER_MONITOR));
        }

        private void LocalizeView()
        {
            Text = Localize.Text(Res.Cfg.POS_CONFIGURATION);
            grpSelectPos.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_SELECT_POS_GRP);
            lblSelectPos.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_SELECT_POS_LBL);
            grpConfigureSkin.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_SKIN_GRP);
            lblConfigureSkin.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_SKIN_LBL);
            lblCurrentSkin.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CURRENT_SKIN_LBL);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnSave.Text = Localize.Text(Res.Common.OK_BTN);
            lblLanguage.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_LANGUAGE_LBL);
            grpLanguage.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_LANGUAGE_GRP);
            lblLanguageInfo.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_LANGUAGE_INFO_LBL);
            lnkLanguage.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_LANGUAGE_LNK);
            lblMonitorLanguage.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_MONITOR_LANGUAGE_LBL);
            lblConfigurePassword.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_LBL);
            btnConfigurePassword.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_EXIT_PASSWORD_BTN);
            lblPassword.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_PASSWORD_LBL);
            lnkCompatibilityOptions.Text = Localize.Text(Res.Cfg.POS_CONFIGURATION_COMPATIBILITY_OPTIONS_LNK);
        }

        /// <summary>
        /// The language and grid handlers are detached while the controls are filled, so setting
        /// DataSource and SelectedItem does not write back into the model halfway through binding.
        /// They are reattached at the end. model is assigned before cmbSkins is filled because the
        /// skin handler is not detached.
        /// </summary>
        public void BindTo(PosConfigurationModel model)
        {
            cmbLanguage.SelectedIndexChanged -= SelectDefaultLanguage;

            dgvList.SelectedItemChanged -= SelectPos;

            this.model = model;

            cmbLanguage.DataSource = model.AvailableLanguages;
            cmbLanguage.SelectedItem = model.DefaultLanguage;

            dgvList.FillWith(model.PosList);
            dgvList.SelectedItem = model.SelectedPos;

            cmbSkins.Items.Clear();
            cmbSkins.Items.AddRange(model.AvailableSkins.Select(x => x.Name).ToArray());
            cmbSkins.SelectedItem = model.DefaultSkin.Name;

            // Both panels share one position, so the group is cleared and only one is re-added:
            // the monitor link when IsServer is true, the language combo otherwise.
            grpLanguage.Controls.Clear();
            grpLanguage.Controls.Add(model.IsServer ? (Control) pnlMonitor : pnlLanguage);

            // Writes the default skin back into the model and refreshes its name and preview.
            UpdateSkin(model.DefaultSkin);

            UpdatePassword(model.ExitPassword);

            cmbLanguage.SelectedIndexChanged += SelectDefaultLanguage;

            dgvList.SelectedItemChanged += SelectPos;
        }

        public void UpdatePassword(string exitPassword)
        {
            model.SetExitPassword(exitPassword);

            // A null or empty password shows a localized placeholder. Any other value shows eight
            // asterisks, whatever its length.
            lblPasswordValue.Text = string.IsNullOrEmpty(model.ExitPassword) ? Localize.Text(Res.Cfg.POS_CONFIGURATION_CONFIGURE_PASSWORD_VALUE_LBL) : "********";
        }

        public void AttachPresenter(IPosConfigurationPresenter presenter)
        {
            this.presenter = presenter;
        }

        private void SelectPos(Bus.SystemManagement.DTOs.PosInListDTO pos)
        {
            // A null selection is ignored. Selecting a point of sale can change the model's
            // default skin, so the skin is shown again.
            if (pos != null)
            {
                model.SelectPos(pos);
                UpdateSkin(model.DefaultSkin);
            }
        }

        private void SelectDefaultLanguage(object sender, EventArgs eventArgs)
        {
            // The combo is bound to AvailableLanguages, and the cast assumes those items are
            // strings.
            model.SetDefaultLanguage((string)cmbLanguage.SelectedItem);
        }

        public void UpdateSkin(SkinInfo skin)
        {
            model.SetDefaultSkin(skin);
            lblSkinName.Text = skin.Name;
            pctSkin.Image = skin.Preview;
        }

        private void SetCompatibilityOptions()
        {
            presenter.SetCompatibilityOptions();
        }

        private void Cancel()
        {
            presenter.Cancel();
        }

        private void SaveConfiguration()
        {
            // The presenter receives the whole model, with every choice already applied.
            presenter.SaveConfiguration(model);
        }

        private void ConfigureExitPassword()
        {
            presenter.ChangeExitPassword(model.ExitPassword);
        }
    }
}
