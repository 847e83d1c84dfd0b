/*
 * Shows a licence owner's details, the modules already licensed and a serial box in a WinForms
 * window, and passes the user's choices on to an IActivateLicensePresenter. The presenter attaches
 * itself, then calls BindTo with the modules, machine id, default serial, owner and an optional
 * licence container. BindTo fills the grid, where each row's status and colour come from
 * LicenseContentModel, fills the owner fields and switches to activation mode. The edit/cancel
 * button switches between activation mode and edition mode, and its caption records which mode is
 * on. Activate, Reactivate All and Save all need the conditions box checked and every required
 * owner field filled before the presenter is called.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.License;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Bus.Licensing.DTOs;
using CALVILIO.Common.Extensions;
using Common.Licensing;
using Common.Restaurant;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Licensing;
using UI.SkinnableControls;
using CALVILIO.POS.Infrastructure.Configuration;
using License = CALVILIO.POS.Licensing.License;
using Button = System.Windows.Forms.Button;
using Panel = System.Windows.Forms.Panel;

/// <summary>
/// Licence activation window. The presenter drives it through BindTo and receives the owner data
/// and serials the user enters.
/// </summary>
public class ActivateLicenseView : AdminBaseForm, IActivateLicenseView
{
    /// <summary>
    /// Stays null until AttachPresenter runs, so every handler that reaches the presenter, Close
    /// included, needs AttachPresenter to be called first.
    /// </summary>
    private IActivateLicensePresenter presenter;

    /// <summary>
    /// Built in the constructor rather than in InitializeComponent, and docked to fill pnlDataGrid.
    /// </summary>
    private readonly DataGridView<LicenseContentModel> dgvModules;
    /// <summary>
    /// Holds the per-field error marks set by IsBlank.
    /// </summary>
    private readonly IErrorProvider errorProvider;
    private readonly IMessageBoxProvider messageBox;
    /// <summary>
    /// Null until BindTo runs. EnableActivationMode and StartOrCancelDataEdition call Any on it, so
    /// both need BindTo to have run first.
    /// </summary>
    private IEnumerable<LicenseContent> currentModules;

    private IContainer components;
    private Label lblCaption;
    private GroupBox groupBox1;
    private Button btnExit;
    private Panel pnlDataGrid;
    private Button btnActivate;
    private Label lblActivateLicenses;
    private TextBox txtSerial;
    private Label lblLicense;
    private Label lblMachineIdLabel;
    private TextBox txtMachineId;
    private Panel panel1;
    private PictureBox pbLogo;
    private TextBox txtFiscalName;
    private Label lblFiscalName;
    private TextBox txtBusinessName;
    private Label lblComercialName;
    private TextBox txtZipcode;
    private Label lblPostalCode;
    private TextBox txtCity;
    private Label lblCity;
    private TextBox txtRegion;
    private Label lblRegion;
    private TextBox txtStreet;
    private Label lblAddress;
    private TextBox txtPhone;
    private Label lblPhone;
    private TextBox txtMail;
    private Label lblEmail;
    private TextBox txtWeb;
    private Label lblWeb;
    private TextBox txtContact;
    private Label lblContact;
    private LinkLabel lnkConditions;
    private Label lblMyAgoraHelp;
    private CheckBox chkAcceptConditions;
    private LinkLabel lnkPrivacyConditions;
    private Button btnReactivateAll;
    private Label lblBusinessType;
    private BusinessTypeControl businessTypeControl;
    private SpanishIdTypeControl txtIdTypeControl;
    private Label lblIdType;
    private Button btnEditOrCancelEdition;
    private Button btnSaveData;

    public ActivateLicenseView()
    {
        // Must run first because pnlDataGrid, the buttons and the text boxes that the following
        // lines use are created there.
        this.InitializeComponent();

        this.dgvModules = new DataGridView<LicenseContentModel> { Dock = DockStyle.Fill };
        this.dgvModules.DisableHeaderStyles();
        this.pnlDataGrid.Controls.Add(this.dgvModules);

        // Wires the Load handlers and button clicks. Save, Activate, Reactivate All and both links
        // are wrapped in With.WaitCursor, while Close calls the presenter directly.
        Configure.TheScreen()
        .And.On(this).Load.Do(this.LocalizeView)
        .And.On(this.btnEditOrCancelEdition).Click.Do(this.StartOrCancelDataEdition)
        .And.On(this.btnSaveData).Click.Do(With.WaitCursor(this.SaveAndReactivateLicenses))
        .And.On(this.btnActivate).Click.Do(With.WaitCursor(this.ActivateLicense))
        .And.On(this.btnReactivateAll).Click.Do(With.WaitCursor(this.ReactivateAllLicenses))
        .And.On(this.lnkConditions).Click.Do(With.WaitCursor(this.ShowConditions))
        .And.On(this.lnkPrivacyConditions).Click.Do(With.WaitCursor(this.ShowPrivacy))
        .And.On(this.btnExit).Click.Do(() => this.presenter.Cancel())
        .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
        .And.On(this).Load.Do(
            () =>
                {
                    // The default serial set by BindTo is cleared on load so the user types a
                    // fresh one.
                    this.txtSerial.Text = string.Empty;
                    FormUtils.ActivateTextBox(this.txtSerial);
                    // Toggling TopMost off and on after load brings the window back to the front.
                    // Setting it to true alone has no effect, because InitializeComponent already
                    // set it.
                    this.TopMost = false;
                    this.TopMost = true;
                });

        // Rows and columns are not auto-sized, so the column widths come from the WithWidth calls
        // below. Only the licence column stretches, through its Fill mode.
        this.dgvModules.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvModules.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
        this.dgvModules.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

        // Columns are, in order, product, licence, devices, licensing mode and status. BindTo
        // hides the last column by its index, so adding a column after the status column would
        // hide the wrong one. The devices column shows the unlimited-devices text above 1000, e.g.
        // 1001 shows that text and 1000 shows "1000".
        Configure.The(this.dgvModules)
            .And.AddColumn(_ => Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MODULE_PRODUCT_CLM))
            .BoundTo(x => x.Product)
            .WithFormat(name => ModuleNames.GetDescription(name.ToString()))
            .WithWidth(140)
            .And.AddColumn(_ => Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MODULE_LICENSE_CLM))
            .BoundTo(x => x.Serial)
            .WithFormat(name => ModuleNames.GetDescription(name.ToString()))
            .WithMinimumWidth(190)
            .WithAutoSizeMode(DataGridViewAutoSizeColumnMode.Fill)
            .And.AddColumn(_ => Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MODULE_DEVICES_CLM))
            .BoundTo(x => x.Devices)
            .WithAlignment(DataGridViewContentAlignment.TopRight)
            .WithFormat(
                x => ((int)x > 1000) ? Localize.Text(Res.Msg.MSG_UNLIMITED_DEVICES) : x.ToString())
            .WithWidth(70)
            .And.AddColumn(_ => Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MODULE_LICENSING_MODE_CLM))
            .BoundTo(x => x.LicensingMode)
            .WithFormatFor<LicensingMode>(x => x.GetDescription())
            .WithWidth(70)
            .And.AddColumn(_ => Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MODULE_STATUS_CLM))
            .BoundTo(x => x.StatusInfo)
            .WithWidth(400)
            .And.ApplyRowStyleWith(SetRowStyle)
            .And.SetSelectionMode(DataGridViewSelectionMode.CellSelect);

        // The logo and, through the configuration chain, the icon come from the current skin.
        this.pbLogo.Image = SkinManager.CurrentSkin.Icons.Logo;
        // Created last. It must exist before the first validation, because IsBlank calls it for
        // every field.
        this.errorProvider = new DefaultErrorProvider();
    }

    private void SaveAndReactivateLicenses()
    {
        // The Reactivate All button doubles as a flag here. When it is disabled (empty owner or
        // only demo modules), saving just returns to activation mode with the typed owner instead
        // of contacting the presenter.
        if (!this.btnReactivateAll.Enabled)
        {
            // The owner is taken as typed and is not validated here. If it is not empty,
            // EnableActivationMode locks the fields again and forces the conditions box on.
            this.EnableActivationMode(this.GetOwnerFromTextBoxes());
        }
        else
        {
            // This path goes through the same acceptance check and field validation as the
            // Reactivate All button. If either fails, the window stays in edition mode because
            // nothing here resets the controls.
            this.ReactivateAllLicenses();
        }
    }

    /// <summary>
    /// The message box provider is needed by every warning path. The parameterless constructor
    /// leaves it unset.
    /// </summary>
    public ActivateLicenseView(IMessageBoxProvider messageBox)
        : this()
    {
        this.messageBox = messageBox;
    }

    private void ShowConditions()
    {
        try
        {
            var url = "https://manual.pos-docs.example/restaurant/html/Eula.html";

            var psi = new ProcessStartInfo
                         {
                             FileName = url,
                             UseShellExecute = true
                         };
            // UseShellExecute lets the system's default browser open the page. Any failure is
            // reported as a warning instead of being thrown.
            Process.Start(psi);
        }
        catch (Exception ex)
        {
            this.messageBox.Show(
                Localize.Text(Res.Msg.MSG_CANNOT_SHOW_SERVICE_CONDITIONS, ex.Message), 
                Localize.Text(Res.Common.WARNING), 
                MessageBoxIcon.Information);
        }
    }

    private void ShowPrivacy()
    {
        try
        {
            var url = "https://manual.pos-docs.example/restaurant/html/ProteccionDatos.html";

            var psi = new ProcessStartInfo
                         {
                             FileName = url,
                             UseShellExecute = true
                         };
            Process.Start(psi);
        }
        catch (Exception ex)
        {
            this.messageBox.Show(
                Localize.Text(Res.Msg.MSG_CANNOT_SHOW_PRIVACY_CONDITIONS, ex.Message), 
                Localize.Text(Res.Common.WARNING), 
                MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Called by the Reactivate All button and, when that button is enabled, by Save.
    /// </summary>
    private void ReactivateAllLicenses()
    {
        if (!this.chkAcceptConditions.Checked)
        {
            // Both activation paths stop here until the terms are accepted, before any field
            // validation runs.
            this.messageBox.Show(
                Localize.Text(Res.Msg.MSG_MUST_ACCEPT_SERVICE_CONDITIONS), 
                Localize.Text(Res.Common.WARNING), 
                MessageBoxIcon.Information);
            return;
        }

        // Validation also marks each blank field, so the user sees every problem at once.
        if (!this.SomeDataIsMissed())
        {
            // When the fields are read-only, this is the bound owner with each value trimmed.
            var owner = this.GetOwnerFromTextBoxes();
            this.presenter.ReactivateAllLicenses(owner);
        }
    }

    /// <summary>
    /// Sends the typed serial, and possibly new owner data, to the presenter after the same
    /// acceptance and completeness checks as ReactivateAllLicenses.
    /// </summary>
    private void ActivateLicense()
    {
        if (!this.chkAcceptConditions.Checked)
        {
            this.messageBox.Show(
                Localize.Text(Res.Msg.MSG_MUST_ACCEPT_SERVICE_CONDITIONS), 
                Localize.Text(Res.Common.WARNING), 
                MessageBoxIcon.Information);
            return;
        }

        if (!this.SomeDataIsMissed())
        {
            // The owner fields are editable only when the owner is empty or edition mode is on.
            // The presenter is told which case applies.
            var isEditingOwner = !this.txtFiscalName.ReadOnly;
            // The serial is only trimmed. An empty serial is still passed on.
            var serial = this.txtSerial.Text.Trim();
            var owner = this.GetOwnerFromTextBoxes();

            // Edition mode hides btnActivate, so when this is reached through that button the flag
            // is true only when BindTo received an empty owner.
            this.presenter.Activate(isEditingOwner, serial, owner);
        }
    }

    /// <summary>
    /// All values are trimmed, matching the blank check in IsBlank.
    /// </summary>
    private LicenseOwner GetOwnerFromTextBoxes()
    {
        var address = new Address(this.txtStreet.Text.Trim(), this.txtCity.Text.Trim(), this.txtRegion.Text.Trim(), this.txtZipcode.Text.Trim());
        // Web is the only field here that SomeDataIsMissed does not require, so it may be empty.
        var owner = new LicenseOwner(
            this.txtFiscalName.Text.Trim(),
            this.txtBusinessName.Text.Trim(),
            this.txtIdTypeControl.Text.Trim(),
            address,
            this.txtContact.Text.Trim(),
            this.txtPhone.Text.Trim(),
            this.txtMail.Text.Trim(),
            this.txtWeb.Text.Trim(),
            this.businessTypeControl.Text.Trim());
        return owner;
    }

    /// <summary>
    /// Returns true when anything required is missing. The id type control is checked through
    /// IsValid instead of IsBlank, so this method never gives it an error mark.
    /// </summary>
    private bool SomeDataIsMissed()
    {
        // Non-short-circuit '|' is deliberate: every field must be visited so each blank one gets
        // its error mark and each filled one has its mark cleared in the same pass. Switching to
        // '||' would stop at the first blank field and leave stale or missing marks on the rest.
        return this.IsBlank(this.txtFiscalName)
            | this.IsBlank(this.txtBusinessName)
            | this.IsBlank(this.txtStreet)
            | this.IsBlank(this.txtCity)
            | this.IsBlank(this.txtRegion)
            | this.IsBlank(this.txtZipcode)
            | this.IsBlank(this.txtPhone)
            | this.IsBlank(this.txtContact)
            | this.IsBlank(this.txtMail)
            | this.IsBlank(this.businessTypeControl)
            | !this.txtIdTypeControl.IsValid;
    }

    /// <summary>
    /// Takes a Control rather than a TextBox so the business type control can be checked through
    /// its Text as well.
    /// </summary>
    private bool IsBlank(Control textBox)
    {
        // Whitespace-only text counts as blank. A filled field has its error mark cleared with an
        // empty message.
        if (!string.IsNullOrEmpty(textBox.Text.Trim()))
        {
            this.errorProvider.SetError(textBox, string.Empty);
            return false;
        }

        // For example, "   " trims to "" and gets the empty-data message.
        this.errorProvider.SetError(
            textBox,
            Localize.Text(Res.Cfg.ACTIVATE_LICENSE_DATA_IS_EMPTY));

        return true;
    }

    /// <summary>
    /// Read-only row model for the module grid. It combines a licence content with the optional
    /// container used to work out its status.
    /// </summary>
    private class LicenseContentModel
    {
        /// <summary>
        /// The licence entry that this row shows.
        /// </summary>
        private readonly LicenseContent content;
        /// <summary>
        /// Empty when BindTo received no container. Every row in one grid shares the same
        /// container.
        /// </summary>
        private readonly Maybe<LicenseContainerDTO> container;

        public LicenseContentModel(LicenseContent content, Maybe<LicenseContainerDTO> container)
        {
            this.content = content;
            this.container = container;
        }

        public string Serial
        {
            get
            {
                return this.content.Serial;
            }
        }

        /// <summary>
        /// There are three outcomes: OK (black), Error (red) for a demo serial when the container
        /// type is not Demo, and Warning (orange) for a non-demo serial that has no matching entry
        /// in the container.
        /// </summary>
        public LicenseStatus Status
        {
            get
            {
                // With no container there is nothing to compare against, so every row is drawn as
                // valid (black). BindTo also hides the status column in this case.
                if (this.container == Maybe<LicenseContainerDTO>.Empty)
                {
                    return LicenseStatus.OK;
                }

                // A demo serial counts as valid only while the container reports a Demo type. A
                // missing type falls back to Client, which makes the row Expired.
                if (License.IsSerialDemo(this.content.Serial))
                {
                    // When the container gives no type, the fallback is Regular. That is not Demo,
                    // so the row becomes Error.
                    return this.container.Convert(x => x.Type).GetValueOr(LicenseType.Regular) == LicenseType.Demo ? LicenseStatus.OK : LicenseStatus.Error;
                }

                // A non-demo serial takes its status from the matching entry in the container. If
                // no entry matches, the row shows as Unlicensed.
                return this.GetLicenseFromServer().Convert(x => x.Status).GetValueOr(LicenseStatus.Warning);
            }
        }


        /// <summary>
        /// Follows the same cases as Status so the text matches the row colour. A non-demo serial
        /// with no matching entry shows the localized unknown text.
        /// </summary>
        public string StatusInfo
        {
            get
            {
                if (this.container == Maybe<LicenseContainerDTO>.Empty)
                {
                    return string.Empty;
                }

                if (License.IsSerialDemo(this.content.Serial))
                {
                    // The same Regular fallback as in Status, so a missing type gives the
                    // expired-demo text.
                    var isNotExpired = this.container.Convert(x => x.Type).GetValueOr(LicenseType.Regular) == LicenseType.Demo;
                    return isNotExpired ? Localize.Text(Res.Msg.MSG_LICENSE_STATUS_VALID_DEMO) : Localize.Text(Res.Msg.MSG_LICENSE_STATUS_EXPIRED_DEMO);
                }

                return this.GetLicenseFromServer().Convert(x => x.StatusInfo).GetValueOr(
                        Localize.Text(Res.Msg.MSG_UNKNOWN));
            }
        }

        private Maybe<LicenseDTO> GetLicenseFromServer()
        {
            // Searches active and expired licences together. SingleOrDefault throws if the same
            // serial appears more than once across both lists, so this relies on serials being
            // unique there.
            return this.container.Convert(x => x.Licenses.Concat(x.ExpiredLicenses).SingleOrDefault(license => license.Serial == this.content.Serial).ToMaybe());
        }

        /// <summary>
        /// Shown in the devices column, whose formatter replaces values above 1000 with the
        /// unlimited text.
        /// </summary>
        public int Devices
        {
            get
            {
                // A bundle always counts as one device. Otherwise the count is the sum of module
                // quantities, e.g. modules with quantities 2 and 3 give 5.
                return this.content.IsBundle ? 1 : this.content.Modules.Sum(x => x.Quantity);
            }
        }

        public LicensingMode LicensingMode
        {
            get
            {
                return this.content.LicensingMode;
            }
        }

        /// <summary>
        /// The raw product value. The grid column turns it into a description through
        /// ModuleNames.GetDescription.
        /// </summary>
        public string Product
        {
            get 
            {
                return this.content.Product;
            }
        }

    }

    /// <summary>
    /// The grid calls this for each row through ApplyRowStyleWith. For example, a non-demo serial
    /// missing from the container gives Warning, which is drawn in orange (255, 128, 0).
    /// </summary>
    private void SetRowStyle(LicenseContentModel license, DataGridViewCellStyle style)
    {
        switch (license.Status)
        {
            case LicenseStatus.OK:
                style.ForeColor = Color.Black;
                break;
            case LicenseStatus.Warning:
                style.ForeColor = Color.FromArgb(255, 128, 0);
                break;
            case LicenseStatus.Error:
                style.ForeColor = Color.FromArgb(200, 0, 0);
                break;
            default:
                // Only the three statuses produced by LicenseContentModel.Status are styled. Any
                // new LicenseStatus value must get a case here or row styling will throw.
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// Runs on Load and replaces the designer's default captions with localized text.
    /// </summary>
    private void LocalizeView()
    {
        this.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE);

        this.lblFiscalName.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_FISCAL_NAME_LBL);
        this.lblComercialName.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_COMERCIAL_NAME_LBL);
        this.lblAddress.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_ADDRESS_LBL);
        this.lblCity.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_CITY_LBL);
        this.lblRegion.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_REGION_LBL);
        this.lblIdType.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_DOC_ID_TYPE);
        this.lblPostalCode.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_ZIP_CODE);
        this.lblPhone.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_PHONE_LBL);
        this.lblContact.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_CONTACT_LBL);
        this.lblEmail.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_EMAIL_LBL);
        this.lblWeb.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_WEB_LBL);

        this.lblCaption.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_CAPTION_LBL);
        this.lblLicense.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_LICENSE_LBL);

        this.lnkConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_CONDITIONS_LNK);
        this.btnActivate.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_ACTIVATE_BTN);
        this.btnExit.Text = Localize.Text(Res.Common.CLOSE_BTN);
        this.lblMachineIdLabel.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MACHINE_ID_LBL);
        this.lblActivateLicenses.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_ACTIVATED_LICENSES_LBL);
        this.lblMyAgoraHelp.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_MY_AGORA_HELP_LBL);
        this.chkAcceptConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_ACCEPT_CONDITIONS_CHK);
        this.lnkPrivacyConditions.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_PRIVACY_CONDITIONS_LNK);
        this.btnReactivateAll.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_REACTIVATE_ALL_BTN);

        // Sets the caption that StartOrCancelDataEdition reads as "not editing", which matches
        // activation mode.
        this.btnEditOrCancelEdition.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_EDIT_DATA_BTN);
    }

    /// <summary>
    /// Must be called before the window is used, because the handlers call the presenter without a
    /// null check.
    /// </summary>
    public void AttachPresenter(IActivateLicensePresenter presenter)
    {
        this.presenter = presenter;
    }

    /// <summary>
    /// Fills the grid and the owner fields, then always returns to activation mode.
    /// </summary>
    public void BindTo(
        IEnumerable<LicenseContent> modules, 
        string machineId, 
        string defaultSerial, 
        LicenseOwner owner, 
        Maybe<LicenseContainerDTO> container)
    {
        // Kept so that the edit, cancel and reactivate logic can check whether any non-demo
        // licence exists.
        this.currentModules = modules;

        // The Load handler clears this only if BindTo runs before Load. A later BindTo leaves the
        // serial visible.
        this.txtSerial.Text = defaultSerial;
        // ToList builds the rows once. Each row reads the container when the grid formats or
        // styles it.
        this.dgvModules.FillWith(modules.Select(x => new LicenseContentModel(x, container)).ToList());
        this.txtMachineId.Text = machineId;
        // The last column is StatusInfo. It is hidden when there is no container, because
        // StatusInfo is then always empty.
        this.dgvModules.Columns[this.dgvModules.ColumnCount - 1].Visible = container != Maybe<LicenseContainerDTO>.Empty;
        // Needs a non-null owner with a non-null Address, because every property is read without a
        // check.
        this.UpdateOwnerData(owner);
        // Also leaves edition mode, so a rebind after Save or Cancel hides Save and shows the
        // activation controls again.
        this.EnableActivationMode(owner);
    }

    /// <summary>
    /// Cif goes into the id type control and BusinessType into the business type control.
    /// GetOwnerFromTextBoxes reads them back in the same way.
    /// </summary>
    private void UpdateOwnerData(LicenseOwner owner)
    {
        this.txtFiscalName.Text = owner.FiscalName;
        this.txtBusinessName.Text = owner.BusinessName;
        this.txtIdTypeControl.Text = owner.Cif;
        this.txtStreet.Text = owner.Address.Street;
        this.txtCity.Text = owner.Address.City;
        this.txtRegion.Text = owner.Address.Region;
        this.txtZipcode.Text = owner.Address.ZipCode;
        this.txtContact.Text = owner.Contact;
        this.txtPhone.Text = owner.Phone;
        this.txtMail.Text = owner.Email;
        this.txtWeb.Text = owner.Web;
        this.businessTypeControl.Text = owner.BusinessType;
    }

    private void StartOrCancelDataEdition()
    {
        // The mode is read from the button caption. It works only as long as EnableEditionMode
        // sets exactly the text that is compared here.
        if (this.btnEditOrCancelEdition.Text == Localize.Text(Res.Common.CANCEL_BTN))
        {
            // A null owner is passed when any non-demo licence exists, so the presenter keeps the
            // stored owner. With only demo licences, the owner data typed so far is passed on.
            var owner = this.currentModules.Any(x => !x.IsDemo) ? null : this.GetOwnerFromTextBoxes();
            // txtSerial is hidden in edition mode but keeps its text, so the serial typed before
            // editing is passed on.
            this.presenter.RefreshLicenses(this.txtSerial.Text.Trim(), owner);
        }
        else
        {
            this.EnableEditionMode();
        }
    }

    /// <summary>
    /// Shows the serial and activation controls and locks or unlocks the owner fields, depending on
    /// whether the owner is empty.
    /// </summary>
    private void EnableActivationMode(LicenseOwner owner)
    {
        this.txtSerial.Visible = this.lblLicense.Visible =this.btnActivate.Visible = this.btnReactivateAll.Visible = true;

        this.btnEditOrCancelEdition.Text = Localize.Text(Res.Cfg.ACTIVATE_LICENSE_EDIT_DATA_BTN);
        // Editing is offered only for an existing owner. For an empty owner the fields are already
        // editable.
        this.btnEditOrCancelEdition.Visible = !owner.IsEmpty();

        this.btnSaveData.Visible = false;
        // A non-empty owner locks the fields. ActivateLicense reads txtFiscalName.ReadOnly back as
        // its editing flag.
        this.SetOwnerDataAsReadOnly(!owner.IsEmpty());

        // '|=' only ever turns the check on: a known owner counts as having accepted the terms,
        // and an empty owner keeps whatever the user has chosen.
        this.chkAcceptConditions.Checked |= !owner.IsEmpty();
        // Once the owner is known the acceptance can no longer be withdrawn.
        this.chkAcceptConditions.Enabled = owner.IsEmpty();
        
        // Reactivation needs a stored owner and at least one non-demo licence.
        this.btnReactivateAll.Enabled = !owner.IsEmpty() && this.currentModules.Any(x => !x.IsDemo);
    }

    /// <summary>
    /// Leaves chkAcceptConditions alone, so for a known owner it stays checked and disabled while
    /// editing.
    /// </summary>
    private void EnableEditionMode()
    {
        this.SetOwnerDataAsReadOnly(false);
        this.btnEditOrCancelEdition.Text = Localize.Text(Res.Common.CANCEL_BTN);
        this.btnSaveData.Visible = true;
        // While editing, activation controls are hidden so a serial cannot be activated against
        // half-edited owner data.
        this.txtSerial.Visible = this.lblLicense.Visible = this.btnActivate.Visible = this.btnReactivateAll.Visible = false;
    }

    /// <summary>
    /// True locks every owner field and false unlocks them. txtFiscalName must stay in step with
    /// the others, because its ReadOnly flag is read as the edition state.
    /// </summary>
    private void SetOwnerDataAsReadOnly(bool value)
    {
        this.txtFiscalName.ReadOnly = value;
        this.txtBusinessName.ReadOnly = value;
        this.txtIdTypeControl.ReadOnly = value;
        this.txtStreet.ReadOnly = value;
        this.txtCity.ReadOnly = value;
        this.txtRegion.ReadOnly = value;
        this.txtZipcode.ReadOnly = value;
        this.txtContact.ReadOnly = value;
        this.txtPhone.ReadOnly = value;
        this.txtMail.ReadOnly = value;
        this.txtWeb.ReadOnly = value;
        // The business type control has no read-only mode, so it is disabled instead.
        this.businessTypeControl.Enabled = !value;
    }

    /// <summary>
    /// Disposes the designer container when one exists, then lets the base form dispose its
    /// controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the layout inside SuspendLayout and ResumeLayout. Nearly every control sits in
    /// panel1, and only btnExit and groupBox1 sit on the form itself. LocalizeView later replaces
    /// the captions set here, and TopMost starts out true.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblCaption = new Label();
        this.groupBox1 = new GroupBox();
        this.btnExit = new Button();
        this.pnlDataGrid = new Panel();
        this.btnActivate = new Button();
        this.lblActivateLicenses = new Label();
        this.txtSerial = new TextBox();
        this.lblLicense = new Label();
        this.lblMachineIdLabel = new Label();
        this.txtMachineId = new TextBox();
        this.panel1 = new Panel();
        this.txtIdTypeControl = new SpanishIdTypeControl();
        this.btnSaveData = new Button();
        this.btnEditOrCancelEdition = new Button();
        this.lblIdType = new Label();
        this.businessTypeControl = new BusinessTypeControl();
        this.lblBusinessType = new Label();
        this.btnReactivateAll = new Button();
        this.lnkPrivacyConditions = new LinkLabel();
        this.chkAcceptConditions = new CheckBox();
        this.lblMyAgoraHelp = new Label();
        this.lnkConditions = new LinkLabel();
        this.txtContact = new TextBox();
        this.lblContact = new Label();
        this.txtPhone = new TextBox();
        this.lblPhone = new Label();
        this.txtMail = new TextBox();
        this.lblEmail = new Label();
        this.txtWeb = new TextBox();
        this.lblWeb = new Label();
        this.txtZipcode = new TextBox();
        this.lblPostalCode = new Label();
        this.txtCity = new TextBox();
        this.lblCity = new Label();
        this.txtRegion = new TextBox();
        this.lblRegion = new Label();
        this.txtStreet = new TextBox();
        this.lblAddress = new Label();
        this.txtFiscalName = new TextBox();
        this.lblFiscalName = new Label();
        this.txtBusinessName = new TextBox();
        this.lblComercialName = new Label();
        this.pbLogo = new PictureBox();
        this.panel1.SuspendLayout();
        ((ISupportInitialize)this.pbLogo).BeginInit();
        this.SuspendLayout();

        // lblCaption
        this.lblCaption.BackColor = Color.Transparent;
        this.lblCaption.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblCaption.Location = new Point(12, 20);
        this.lblCaption.Name = "lblCaption";
        this.lblCaption.Size = new Size(348, 32);
        this.lblCaption.TabIndex = 11;
        this.lblCaption.Text = "Activación de Ágora";

        // groupBox1
        this.groupBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.groupBox1.BackColor = SystemColors.Control;
        this.groupBox1.Location = new Point(0, 648);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new Size(786, 2);
        this.groupBox1.TabIndex = 16;
        this.groupBox1.TabStop = false;

        // btnExit
        this.btnExit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnExit.BackColor = SystemColors.Control;
        this.btnExit.FlatStyle = FlatStyle.Flat;
        this.btnExit.Location = new Point(504, 654);
        this.btnExit.Name = "btnExit";
        this.btnExit.Size = new Size(75, 23);
        this.btnExit.TabIndex = 1;
        this.btnExit.Text = "Cancelar";
        this.btnExit.UseVisualStyleBackColor = false;

        // pnlDataGrid
        this.pnlDataGrid.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.pnlDataGrid.Location = new Point(12, 504);
        this.pnlDataGrid.Name = "pnlDataGrid";
        this.pnlDataGrid.Size = new Size(564, 95);
        this.pnlDataGrid.TabIndex = 24;

        // btnActivate
        this.btnActivate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.btnActivate.BackColor = SystemColors.Control;
        this.btnActivate.FlatStyle = FlatStyle.Flat;
        this.btnActivate.Location = new Point(276, 444);
        this.btnActivate.Name = "btnActivate";
        this.btnActivate.Size = new Size(75, 23);
        this.btnActivate.TabIndex = 14;
        this.btnActivate.Text = "Activar";
        this.btnActivate.UseVisualStyleBackColor = false;

        // lblActivateLicenses
        this.lblActivateLicenses.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.lblActivateLicenses.BackColor = Color.Transparent;
        this.lblActivateLicenses.Location = new Point(12, 475);
        this.lblActivateLicenses.Name = "lblActivateLicenses";
        this.lblActivateLicenses.Size = new Size(284, 20);
        this.lblActivateLicenses.TabIndex = 23;
        this.lblActivateLicenses.Text = "Licencias activadas:";

        // txtSerial
        this.txtSerial.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.txtSerial.BorderStyle = BorderStyle.FixedSingle;
        this.txtSerial.Location = new Point(68, 444);
        this.txtSerial.Name = "txtSerial";
        this.txtSerial.Size = new Size(204, 23);
        this.txtSerial.TabIndex = 13;

        // lblLicense
        this.lblLicense.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lblLicense.AutoSize = true;
        this.lblLicense.BackColor = Color.Transparent;
        this.lblLicense.Location = new Point(12, 448);
        this.lblLicense.Name = "lblLicense";
        this.lblLicense.Size = new Size(53, 15);
        this.lblLicense.TabIndex = 21;
        this.lblLicense.Text = "Licencia:";

        // lblMachineIdLabel
        this.lblMachineIdLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.lblMachineIdLabel.BackColor = Color.Transparent;
        this.lblMachineIdLabel.Location = new Point(9, 609);
        this.lblMachineIdLabel.Name = "lblMachineIdLabel";
        this.lblMachineIdLabel.Size = new Size(80, 20);
        this.lblMachineIdLabel.TabIndex = 18;
        this.lblMachineIdLabel.Text = "ID de Equipo:";

        // txtMachineId
        this.txtMachineId.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.txtMachineId.BackColor = Color.White;
        this.txtMachineId.BorderStyle = BorderStyle.None;
        this.txtMachineId.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.txtMachineId.Location = new Point(84, 610);
        this.txtMachineId.Name = "txtMachineId";
        this.txtMachineId.ReadOnly = true;
        this.txtMachineId.Size = new Size(300, 13);
        this.txtMachineId.TabIndex = 27;
        this.txtMachineId.Text = "8888-8888-8888-8888-8888-8888-8888-8888";

        // panel1
        this.panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.panel1.BackColor = Color.White;
        this.panel1.Controls.Add(this.txtIdTypeControl);
        this.panel1.Controls.Add(this.btnSaveData);
        this.panel1.Controls.Add(this.btnEditOrCancelEdition);
        this.panel1.Controls.Add(this.lblIdType);
        this.panel1.Controls.Add(this.businessTypeControl);
        this.panel1.Controls.Add(this.lblBusinessType);
        this.panel1.Controls.Add(this.btnReactivateAll);
        this.panel1.Controls.Add(this.lnkPrivacyConditions);
        this.panel1.Controls.Add(this.chkAcceptConditions);
        this.panel1.Controls.Add(this.lblMyAgoraHelp);
        this.panel1.Controls.Add(this.lnkConditions);
        this.panel1.Controls.Add(this.txtContact);
        this.panel1.Controls.Add(this.lblContact);
        this.panel1.Controls.Add(this.txtPhone);
        this.panel1.Controls.Add(this.lblPhone);
        this.panel1.Controls.Add(this.txtMail);
        this.panel1.Controls.Add(this.lblEmail);
        this.panel1.Controls.Add(this.txtWeb);
        this.panel1.Controls.Add(this.lblWeb);
        this.panel1.Controls.Add(this.txtZipcode);
        this.panel1.Controls.Add(this.lblPostalCode);
        this.panel1.Controls.Add(this.txtCity);
        this.panel1.Controls.Add(this.lblCity);
        this.panel1.Controls.Add(this.txtRegion);
        this.panel1.Controls.Add(this.lblRegion);
        this.panel1.Controls.Add(this.txtStreet);
        this.panel1.Controls.Add(this.lblAddress);
        this.panel1.Controls.Add(this.txtFiscalName);
        this.panel1.Controls.Add(this.lblFiscalName);
        this.panel1.Controls.Add(this.txtBusinessName);
        this.panel1.Controls.Add(this.lblComercialName);
        this.panel1.Controls.Add(this.pbLogo);
        this.panel1.Controls.Add(this.lblCaption);
        this.panel1.Controls.Add(this.txtMachineId);
        this.panel1.Controls.Add(this.lblLicense);
        this.panel1.Controls.Add(this.txtSerial);
        this.panel1.Controls.Add(this.lblMachineIdLabel);
        this.panel1.Controls.Add(this.lblActivateLicenses);
        this.panel1.Controls.Add(this.pnlDataGrid);
        this.panel1.Controls.Add(this.btnActivate);
        this.panel1.Location = new Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new Size(592, 637);
        this.panel1.TabIndex = 0;

        // txtIdTypeControl
        this.txtIdTypeControl.Location = new Point(120, 114);
        this.txtIdTypeControl.Margin = new Padding(4, 3, 4, 3);
        this.txtIdTypeControl.MaximumSize = new Size(1000, 26);
        this.txtIdTypeControl.MinimumSize = new Size(230, 26);
        this.txtIdTypeControl.Name = "txtIdTypeControl";
        this.txtIdTypeControl.Size = new Size(230, 26);
        this.txtIdTypeControl.TabIndex = 56;

        // btnSaveData
        this.btnSaveData.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnSaveData.BackColor = SystemColors.Control;
        this.btnSaveData.FlatStyle = FlatStyle.Flat;
        this.btnSaveData.Location = new Point(416, 80);
        this.btnSaveData.Name = "btnSaveData";
        this.btnSaveData.Size = new Size(75, 23);
        this.btnSaveData.TabIndex = 59;
        this.btnSaveData.Text = "Guardar";
        this.btnSaveData.UseVisualStyleBackColor = false;

        // btnEditOrCancelEdition
        this.btnEditOrCancelEdition.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnEditOrCancelEdition.BackColor = SystemColors.Control;
        this.btnEditOrCancelEdition.FlatStyle = FlatStyle.Flat;
        this.btnEditOrCancelEdition.Location = new Point(500, 80);
        this.btnEditOrCancelEdition.Name = "btnEditOrCancelEdition";
        this.btnEditOrCancelEdition.Size = new Size(75, 23);
        this.btnEditOrCancelEdition.TabIndex = 58;
        this.btnEditOrCancelEdition.Text = "Editar";
        this.btnEditOrCancelEdition.UseVisualStyleBackColor = false;

        // lblIdType
        this.lblIdType.Location = new Point(9, 118);
        this.lblIdType.Name = "lblIdType";
        this.lblIdType.Size = new Size(104, 13);
        this.lblIdType.TabIndex = 57;
        this.lblIdType.Text = "Tipo Documento:";

        // businessTypeControl
        this.businessTypeControl.Location = new Point(120, 145);
        this.businessTypeControl.Margin = new Padding(4, 3, 4, 3);
        this.businessTypeControl.MaximumSize = new Size(1000, 23);
        this.businessTypeControl.MinimumSize = new Size(330, 23);
        this.businessTypeControl.Name = "businessTypeControl";
        this.businessTypeControl.Size = new Size(397, 23);
        this.businessTypeControl.TabIndex = 2;

        // lblBusinessType
        this.lblBusinessType.Location = new Point(9, 150);
        this.lblBusinessType.Name = "lblBusinessType";
        this.lblBusinessType.Size = new Size(104, 17);
        this.lblBusinessType.TabIndex = 55;
        this.lblBusinessType.Text = "Tipo Negocio:";

        // btnReactivateAll
        this.btnReactivateAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnReactivateAll.BackColor = SystemColors.Control;
        this.btnReactivateAll.FlatStyle = FlatStyle.Flat;
        this.btnReactivateAll.Location = new Point(472, 468);
        this.btnReactivateAll.Name = "btnReactivateAll";
        this.btnReactivateAll.Size = new Size(103, 23);
        this.btnReactivateAll.TabIndex = 15;
        this.btnReactivateAll.Text = "Reactivar todas";
        this.btnReactivateAll.UseVisualStyleBackColor = false;

        // lnkPrivacyConditions
        this.lnkPrivacyConditions.Location = new Point(316, 410);
        this.lnkPrivacyConditions.Name = "lnkPrivacyConditions";
        this.lnkPrivacyConditions.Size = new Size(176, 20);
        this.lnkPrivacyConditions.TabIndex = 53;
        this.lnkPrivacyConditions.TabStop = true;
        this.lnkPrivacyConditions.Text = "(Política de privacidad)";

        // chkAcceptConditions
        this.chkAcceptConditions.AutoSize = true;
        this.chkAcceptConditions.FlatStyle = FlatStyle.Flat;
        this.chkAcceptConditions.Location = new Point(120, 390);
        this.chkAcceptConditions.Name = "chkAcceptConditions";
        this.chkAcceptConditions.Size = new Size(266, 19);
        this.chkAcceptConditions.TabIndex = 12;
        this.chkAcceptConditions.Text = "Acepto las siguientes condiciones del servicio:";
        this.chkAcceptConditions.UseVisualStyleBackColor = true;

        // lblMyAgoraHelp
        this.lblMyAgoraHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lblMyAgoraHelp.ForeColor = Color.Navy;
        this.lblMyAgoraHelp.Location = new Point(120, 202);
        this.lblMyAgoraHelp.Name = "lblMyAgoraHelp";
        this.lblMyAgoraHelp.Size = new Size(452, 28);
        this.lblMyAgoraHelp.TabIndex = 52;
        this.lblMyAgoraHelp.Text = "El nombre comercial se usará como identificador de local en My Ágora.\r\nAsegúrese de introducir un nombre comercial distinto para cada uno de sus locales.";

        // lnkConditions
        this.lnkConditions.Location = new Point(136, 410);
        this.lnkConditions.Name = "lnkConditions";
        this.lnkConditions.Size = new Size(188, 20);
        this.lnkConditions.TabIndex = 12;
        this.lnkConditions.TabStop = true;
        this.lnkConditions.Text = "Condiciones de uso de la licencia";

        // txtContact
        this.txtContact.BorderStyle = BorderStyle.FixedSingle;
        this.txtContact.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtContact.Location = new Point(120, 330);
        this.txtContact.MaxLength = 100;
        this.txtContact.Name = "txtContact";
        this.txtContact.Size = new Size(144, 20);
        this.txtContact.TabIndex = 9;

        // lblContact
        this.lblContact.Location = new Point(9, 334);
        this.lblContact.Name = "lblContact";
        this.lblContact.Size = new Size(104, 13);
        this.lblContact.TabIndex = 50;
        this.lblContact.Text = "Contacto:";

        // txtPhone
        this.txtPhone.BorderStyle = BorderStyle.FixedSingle;
        this.txtPhone.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtPhone.Location = new Point(404, 302);
        this.txtPhone.MaxLength = 100;
        this.txtPhone.Name = "txtPhone";
        this.txtPhone.Size = new Size(164, 20);
        this.txtPhone.TabIndex = 8;

        // lblPhone
        this.lblPhone.Location = new Point(277, 306);
        this.lblPhone.Name = "lblPhone";
        this.lblPhone.Size = new Size(56, 13);
        this.lblPhone.TabIndex = 48;
        this.lblPhone.Text = "Telefono:";

        // txtMail
        this.txtMail.BorderStyle = BorderStyle.FixedSingle;
        this.txtMail.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtMail.Location = new Point(404, 330);
        this.txtMail.MaxLength = 100;
        this.txtMail.Name = "txtMail";
        this.txtMail.Size = new Size(164, 20);
        this.txtMail.TabIndex = 10;

        // lblEmail
        this.lblEmail.Location = new Point(277, 334);
        this.lblEmail.Name = "lblEmail";
        this.lblEmail.Size = new Size(128, 21);
        this.lblEmail.TabIndex = 47;
        this.lblEmail.Text = "Email establecimiento:";

        // txtWeb
        this.txtWeb.BorderStyle = BorderStyle.FixedSingle;
        this.txtWeb.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtWeb.Location = new Point(120, 358);
        this.txtWeb.MaxLength = 100;
        this.txtWeb.Name = "txtWeb";
        this.txtWeb.Size = new Size(352, 20);
        this.txtWeb.TabIndex = 11;

        // lblWeb
        this.lblWeb.Location = new Point(8, 362);
        this.lblWeb.Name = "lblWeb";
        this.lblWeb.Size = new Size(105, 16);
        this.lblWeb.TabIndex = 46;
        this.lblWeb.Text = "Página Web:";

        // txtZipcode
        this.txtZipcode.BorderStyle = BorderStyle.FixedSingle;
        this.txtZipcode.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtZipcode.Location = new Point(120, 302);
        this.txtZipcode.MaxLength = 100;
        this.txtZipcode.Name = "txtZipcode";
        this.txtZipcode.Size = new Size(144, 20);
        this.txtZipcode.TabIndex = 7;

        // lblPostalCode
        this.lblPostalCode.Location = new Point(9, 306);
        this.lblPostalCode.Name = "lblPostalCode";
        this.lblPostalCode.Size = new Size(104, 16);
        this.lblPostalCode.TabIndex = 42;
        this.lblPostalCode.Text = "Código Postal:";

        // txtCity
        this.txtCity.BorderStyle = BorderStyle.FixedSingle;
        this.txtCity.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtCity.Location = new Point(120, 274);
        this.txtCity.MaxLength = 100;
        this.txtCity.Name = "txtCity";
        this.txtCity.Size = new Size(144, 20);
        this.txtCity.TabIndex = 5;

        // lblCity
        this.lblCity.Location = new Point(9, 278);
        this.lblCity.Name = "lblCity";
        this.lblCity.Size = new Size(104, 13);
        this.lblCity.TabIndex = 41;
        this.lblCity.Text = "Población:";

        // txtRegion
        this.txtRegion.BorderStyle = BorderStyle.FixedSingle;
        this.txtRegion.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtRegion.Location = new Point(404, 274);
        this.txtRegion.MaxLength = 100;
        this.txtRegion.Name = "txtRegion";
        this.txtRegion.Size = new Size(164, 20);
        this.txtRegion.TabIndex = 6;

        // lblRegion
        this.lblRegion.Location = new Point(277, 278);
        this.lblRegion.Name = "lblRegion";
        this.lblRegion.Size = new Size(71, 13);
        this.lblRegion.TabIndex = 40;
        this.lblRegion.Text = "Provincia:";

        // txtStreet
        this.txtStreet.BorderStyle = BorderStyle.FixedSingle;
        this.txtStreet.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtStreet.Location = new Point(120, 246);
        this.txtStreet.MaxLength = 100;
        this.txtStreet.Name = "txtStreet";
        this.txtStreet.Size = new Size(352, 20);
        this.txtStreet.TabIndex = 4;

        // lblAddress
        this.lblAddress.Location = new Point(9, 250);
        this.lblAddress.Name = "lblAddress";
        this.lblAddress.Size = new Size(104, 13);
        this.lblAddress.TabIndex = 38;
        this.lblAddress.Text = "Dirección:";

        // txtFiscalName
        this.txtFiscalName.BorderStyle = BorderStyle.FixedSingle;
        this.txtFiscalName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtFiscalName.Location = new Point(120, 83);
        this.txtFiscalName.MaxLength = 100;
        this.txtFiscalName.Name = "txtFiscalName";
        this.txtFiscalName.Size = new Size(228, 20);
        this.txtFiscalName.TabIndex = 0;

        // lblFiscalName
        this.lblFiscalName.Location = new Point(9, 87);
        this.lblFiscalName.Name = "lblFiscalName";
        this.lblFiscalName.Size = new Size(104, 13);
        this.lblFiscalName.TabIndex = 33;
        this.lblFiscalName.Text = "Nombre Fiscal:";

        // txtBusinessName
        this.txtBusinessName.BorderStyle = BorderStyle.FixedSingle;
        this.txtBusinessName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.txtBusinessName.Location = new Point(120, 178);
        this.txtBusinessName.MaxLength = 100;
        this.txtBusinessName.Name = "txtBusinessName";
        this.txtBusinessName.Size = new Size(204, 20);
        this.txtBusinessName.TabIndex = 3;

        // lblComercialName
        this.lblComercialName.Location = new Point(9, 182);
        this.lblComercialName.Name = "lblComercialName";
        this.lblComercialName.Size = new Size(115, 16);
        this.lblComercialName.TabIndex = 30;
        this.lblComercialName.Text = "Nombre Comercial\r\nIdentificador en My Ágora:";

        // pbLogo
        this.pbLogo.Location = new Point(397, 9);
        this.pbLogo.Name = "pbLogo";
        this.pbLogo.Size = new Size(179, 58);
        this.pbLogo.SizeMode = PictureBoxSizeMode.StretchImage;
        this.pbLogo.TabIndex = 28;
        this.pbLogo.TabStop = false;

        // ActivateLicenseView
        this.AutoScaleDimensions = new SizeF(7F, 15F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.BackgroundImageLayout = ImageLayout.None;
        this.ClientSize = new Size(589, 681);
        this.Controls.Add(this.btnExit);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.panel1);
        this.FormBorderStyle = FormBorderStyle.FixedSingle;
        this.MaximizeBox = false;
        this.MaximumSize = new Size(800, 1000);
        this.MinimizeBox = false;
        this.Name = "ActivateLicenseView";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Activación de Producto";
        this.TopMost = true;
        this.Controls.SetChildIndex(this.panel1, 0);
        this.Controls.SetChildIndex(this.groupBox1, 0);
        this.Controls.SetChildIndex(this.btnExit, 0);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        ((ISupportInitialize)this.pbLogo).EndInit();
        this.ResumeLayout(false);
    }
}
