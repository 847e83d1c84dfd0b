/*
 * A modal Windows Forms dialog that lists a licence owner's data and returns whether the user
 * confirmed it. ConfirmOwner rebuilds a two-column table of label and value rows, then shows the
 * form. It maps the dialog result set by the OK or Cancel button, also reached with Enter or
 * Escape, to a bool. The labels get their localized texts when the form loads, replacing the
 * designer defaults.
 */
namespace CALVILIO.POS.ServerCfgApplication.Management.License;

using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.UI;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Licensing;
using UI.SkinnableControls;
using Button = System.Windows.Forms.Button;

/// <summary>
/// Shows the owner data a licence is about to be activated for, which cannot be changed later,
/// and asks the user to go on with the activation or to go back and correct them.
/// </summary>
public class ConfirmOwnerView : AdminBaseForm, IConfirmOwnerView
{
    private Label lblCaption;
    private TableLayoutPanel tblOwner;
    private Label lblWarning;
    private Label lblInfo;
    private Label lblMyAgoraHelp;
    private Button btnConfirm;
    private Button btnCancel;

    public ConfirmOwnerView()
    {
        InitializeComponent();
        Icon = SkinManager.CurrentSkin.Icons.ApplicationIcon;
        // Localizing on Load means the texts are set only when the dialog is first shown, after
        // InitializeComponent has placed the controls.
        Load += (sender, e) => LocalizeView();
    }

    private void LocalizeView()
    {
        Text = Localize.Text(Res.Cfg.CONFIRM_OWNER);
        lblCaption.Text = Localize.Text(Res.Cfg.CONFIRM_OWNER_CAPTION_LBL);
        lblWarning.Text = Localize.Text(Res.Cfg.CONFIRM_OWNER_WARNING_LBL);
        lblInfo.Text = Localize.Text(Res.Cfg.CONFIRM_OWNER_INFO_LBL);
        lblMyAgoraHelp.Text = Localize.Text(Res.Cfg.CONFIRM_OWNER_MY_AGORA_HELP_LBL);
        btnConfirm.Text = Localize.Text(Res.Cfg.CONFIRM_OWNER_CONFIRM_BTN);
        btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
    }

    /// <summary>
    /// True only when the user goes on with the activation; closing the window counts as no.
    /// </summary>
    public bool ConfirmOwner(LicenseOwner owner)
    {
        // Cleared first so that calling ConfirmOwner again on the same form does not append a
        // second set of rows.
        tblOwner.Controls.Clear();
        AddRow(Res.Cfg.CONFIRM_OWNER_FISCAL_NAME_LBL, owner.FiscalName);
        AddRow(Res.Cfg.CONFIRM_OWNER_COMERCIAL_NAME_LBL, owner.BusinessName);
        AddRow(Res.Cfg.CONFIRM_OWNER_CIF_LBL, owner.Cif);
        AddRow(Res.Cfg.CONFIRM_OWNER_ADDRESS_LBL, owner.Address.Street);
        AddRow(Res.Cfg.CONFIRM_OWNER_CITY_LBL, owner.Address.City);
        AddRow(Res.Cfg.CONFIRM_OWNER_REGION_LBL, owner.Address.Region);
        AddRow(Res.Cfg.CONFIRM_OWNER_ZIP_CODE, owner.Address.ZipCode);
        AddRow(Res.Cfg.CONFIRM_OWNER_PHONE_LBL, owner.Phone);
        AddRow(Res.Cfg.CONFIRM_OWNER_CONTACT_LBL, owner.Contact);
        AddRow(Res.Cfg.CONFIRM_OWNER_EMAIL_LBL, owner.Email);
        AddRow(Res.Cfg.CONFIRM_OWNER_WEB_LBL, owner.Web);
        AddRow(Res.Cfg.CONFIRM_OWNER_BUSINESS_TYPE_LBL, owner.BusinessType);

        // The result is only DialogResult.OK through btnConfirm or its AcceptButton shortcut.
        return this.ShowOwnedDialog() == DialogResult.OK;
    }

    private void AddRow(LocalizableString label, string value)
    {
        // With two columns, the table fills cells in order, so each call adds one row: a
        // right-aligned caption in the fixed 150-pixel column, and the bold value in the remaining
        // width.
        tblOwner.Controls.Add(new Label { Text = Localize.Text(label), AutoSize = true, TextAlign = ContentAlignment.MiddleRight, Anchor = AnchorStyles.Right });
        tblOwner.Controls.Add(new Label { Text = value, AutoSize = true, Font = new Font(Font, FontStyle.Bold), Anchor = AnchorStyles.Left });
    }

    /// <summary>
    /// The layout is fixed: a 480 by 439 client area with a non-resizable border, and the buttons
    /// anchored bottom right.
    /// </summary>
    private void InitializeComponent()
    {
        this.lblCaption = new Label { Location = new Point(12, 12), Size = new Size(456, 18), Name = "lblCaption", Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
        this.tblOwner = new TableLayoutPanel { Location = new Point(12, 36), Size = new Size(456, 250), Name = "tblOwner", ColumnCount = 2 };
        this.tblOwner.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 150F));
        this.tblOwner.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.lblWarning = new Label { Location = new Point(12, 294), Size = new Size(456, 18), Name = "lblWarning", ForeColor = Color.Red, Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold) };
        this.lblInfo = new Label { Location = new Point(12, 314), Size = new Size(456, 48), Name = "lblInfo" };
        this.lblMyAgoraHelp = new Label { Location = new Point(12, 366), Size = new Size(456, 32), Name = "lblMyAgoraHelp" };
        this.btnConfirm = new Button { Location = new Point(232, 408), Size = new Size(160, 23), Name = "btnConfirm", FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.OK, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        this.btnCancel = new Button { Location = new Point(398, 408), Size = new Size(75, 23), Name = "btnCancel", FlatStyle = FlatStyle.Flat, DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
        this.SuspendLayout();
        // 
        // ConfirmOwnerView
        // 
        this.AcceptButton = this.btnConfirm;
        this.CancelButton = this.btnCancel;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(480, 439);
        this.Controls.AddRange(new Control[] { lblCaption, tblOwner, lblWarning, lblInfo, lblMyAgoraHelp, btnConfirm, btnCancel });
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ConfirmOwnerView";
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Confirmar Datos de Activación";
        this.ResumeLayout(false);
    }
}
