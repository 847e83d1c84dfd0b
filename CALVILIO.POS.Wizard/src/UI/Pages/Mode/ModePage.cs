/*
 * Shows a wizard page for choosing between sample data (Demo) and a custom setup (Custom), plus a
 * Lite checkbox. ConfigureView binds the page's WizardState Mode and IsLite to these controls
 * through Binder. BindTo then shows or hides the Lite box using ForceLite and the installation
 * type. Translate replaces the Spanish designer texts with localized strings. ModePagePresenter
 * adds nothing to the base presenter.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.Mode;

/// <summary>
/// Wizard page that chooses between sample data and a custom setup, with an optional Lite
/// single-terminal mode.
/// </summary>
public class ModePage : WizardInnerPage, IModePage
{
    private IContainer components;
    private Label lblInfo;
    private RadioButton rbtDemo;
    private RadioButton rbtCustom;
    private Label lblCustomInfo;
    private Label lblDemoInfo;
    private CheckBox chkIsLite;

    /// <summary>
    /// Builds only the controls, so neither the bindings nor the default Lite check are in place.
    /// </summary>
    public ModePage()
    {
        InitializeComponent();
    }

    public ModePage(IErrorProvider errorProvider)
        : base(errorProvider)
    {
        InitializeComponent();
        // ConfigureView has to run after InitializeComponent, because it binds the controls that
        // InitializeComponent creates.
        ConfigureView();
    }

    public override void Translate()
    {
        Caption = Localize.Text(Res.Cfg.MODE_PAGE_CAPTION_LBL);
        Preface = Localize.Text(Res.Cfg.MODE_PAGE_PREFACE_LBL);

        lblInfo.Text = Localize.Text(Res.Cfg.MODE_PAGE_INFO_LBL);
        rbtCustom.Text = Localize.Text(Res.Cfg.MODE_PAGE_CUSTOM_MODE_RTB);
        lblCustomInfo.Text = Localize.Text(Res.Cfg.MODE_PAGE_CUSTOM_MODE_INFO_LBL);
        rbtDemo.Text = Localize.Text(Res.Cfg.MODE_PAGE_DEMO_MODE_RTB);
        lblDemoInfo.Text = Localize.Text(Res.Cfg.MODE_PAGE_DEMO_MODE_INFO_LBL);
        chkIsLite.Text = Localize.Text(Res.Cfg.MODE_PAGE_DEMO_MODE_LITE_CHK);
    }

    private void ConfigureView()
    {
        // The radio buttons map one-to-one to WizardMode values; a mode other than Demo or Custom
        // leaves both unchecked.
        Configure.The<WizardState>(Binder)
            .BindProperty(x => x.IsLite).To(chkIsLite)
            .And.BindProperty(x => x.Mode).ToRadioButtons()
                .RadioButton(rbtDemo).Is(WizardMode.Demo)
                .RadioButton(rbtCustom).Is(WizardMode.Custom);

        // Default Lite
        chkIsLite.Visible = true;
        // Checked is set after the bindings are created, so Lite starts enabled until a bound
        // state overrides it.
        chkIsLite.Checked = true;
    }
    
    /// <summary>
    /// Example: a HubClient installation with ForceLite false shows the box, while ForceLite true
    /// hides it for any installation type.
    /// </summary>
    public override void BindTo(WizardState state)
    {
        base.BindTo(state);
        // The Lite choice is offered only for client installations not forced to Lite; when
        // hidden, the box keeps whatever value it held.
        chkIsLite.Visible = !Binder.GetModel().ForceLite && state.InstallationType == InstallationType.HubClient;
    }

    #region Dispose Methods

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Each SetChildIndex call moves its control to index 0. Because chkIsLite is moved last, it
    /// ends up frontmost in z-order.
    /// </summary>
    private void InitializeComponent()
    {
        var resources = new ComponentResourceManager(typeof(ModePage));
        lblInfo = new Label();
        rbtDemo = new RadioButton();
        rbtCustom = new RadioButton();
        lblCustomInfo = new Label();
        lblDemoInfo = new Label();
        chkIsLite = new CheckBox();
        SuspendLayout();

        lblInfo.Location = new Point(20, 76);
        lblInfo.Name = "lblInfo";
        lblInfo.Size = new Size(448, 44);
        lblInfo.TabIndex = 5;
        lblInfo.Text = resources.GetString("lblInfo.Text");

        rbtDemo.AutoSize = true;
        rbtDemo.Location = new Point(32, 204);
        rbtDemo.Name = "rbtDemo";
        rbtDemo.Size = new Size(146, 17);
        rbtDemo.TabIndex = 6;
        rbtDemo.TabStop = true;
        rbtDemo.Text = "Utililizar datos de ejemplo.";
        rbtDemo.UseVisualStyleBackColor = true;

        rbtCustom.AutoSize = true;
        rbtCustom.Location = new Point(32, 128);
        rbtCustom.Name = "rbtCustom";
        rbtCustom.Size = new Size(209, 17);
        rbtCustom.TabIndex = 7;
        rbtCustom.TabStop = true;
        rbtCustom.Text = "Personalizar la configuración de Ágora.";
        rbtCustom.UseVisualStyleBackColor = true;

        lblCustomInfo.Location = new Point(48, 152);
        lblCustomInfo.Name = "lblCustomInfo";
        lblCustomInfo.Size = new Size(420, 44);
        lblCustomInfo.TabIndex = 8;
        lblCustomInfo.Text = "Esta opción le permitirá decidir qué datos incorporar a Ágora. Posteriormente, podrá realizar cambios adicionales desde la Administración de Ágora para ajustar los datos a su negocio.";

        lblDemoInfo.Location = new Point(48, 228);
        lblDemoInfo.Name = "lblDemoInfo";
        lblDemoInfo.Size = new Size(420, 44);
        lblDemoInfo.TabIndex = 9;
        lblDemoInfo.Text = resources.GetString("lblDemoInfo.Text");

        chkIsLite.AutoSize = true;
        chkIsLite.Location = new Point(20, 280);
        chkIsLite.Name = "chkIsLite";
        chkIsLite.Size = new Size(274, 17);
        chkIsLite.TabIndex = 10;
        chkIsLite.Text = "Configurar para usar como un Punto de Venta (Lite). ";
        chkIsLite.UseVisualStyleBackColor = true;

        AutoScaleMode = AutoScaleMode.None;
        Caption = "Tipo de configuración";
        Controls.Add(chkIsLite);
        Controls.Add(lblDemoInfo);
        Controls.Add(lblCustomInfo);
        Controls.Add(rbtCustom);
        Controls.Add(rbtDemo);
        Controls.Add(lblInfo);
        Name = "ModePage";
        Preface = "Seleccione el tipo de configuración que desea realizar";
        Controls.SetChildIndex(lblInfo, 0);
        Controls.SetChildIndex(rbtDemo, 0);
        Controls.SetChildIndex(rbtCustom, 0);
        Controls.SetChildIndex(lblCustomInfo, 0);
        Controls.SetChildIndex(lblDemoInfo, 0);
        Controls.SetChildIndex(chkIsLite, 0);
        ResumeLayout(false);
        PerformLayout();
    }
}


/// <summary>
/// Passes the page and the message box provider to the base presenter and adds no behavior of its
/// own.
/// </summary>
public class ModePagePresenter : WizardPagePresenter, IModePagePresenter
{
    public ModePagePresenter(IModePage page, IMessageBoxProvider messageBox)
       : base(page, messageBox)
    {
    }
}
