/*
 * A wizard page where the user enters a name and a location count for each of up to four sale
 * centres. The designer code builds four rows of label and text box pairs, two directly on the
 * page and two inside a panel. ConfigureView then binds each text box to a WizardState property
 * path and attaches the validator, so InitializeComponent must run first to create the controls
 * being bound. Translate replaces the designer's built-in text with localized text, and
 * ConfigureForLite shows or hides the panel from state.IsLite.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.Services;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using Configuration = CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.Wizard.UI.Pages.SaleCenter
{
    /// <summary>
    /// Wizard page naming up to four sale centres, each with its number of locations or tables,
    /// bound by index into WizardState.SaleCenters.
    /// </summary>
    public class SaleCenterPage : WizardInnerPage, ISaleCenterPage
    {
        #region Constructors
        /// <summary>
        /// This constructor creates the controls only. The readonly validator keeps its default of
        /// null, and no text box is bound to WizardState.
        /// </summary>
        public SaleCenterPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The validator is stored before ConfigureView runs, because ConfigureView hands it to the
        /// binder.
        /// </summary>
        public SaleCenterPage(IWizardStateSaleCentersValidator validator, IErrorProvider errorProvider)
            : base(errorProvider)
        {
            this.validator = validator;
            // This must run before ConfigureView, because the binding chain passes the text box
            // fields to To(). In the other order those fields would still be null.
            this.InitializeComponent();
            // Binding happens only in this constructor; the parameterless one leaves the text
            // boxes unbound.
            ConfigureView();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Overwrites the caption, preface, info labels and all eight row labels with localized
        /// text. Text box contents are left alone, so values already typed or bound survive a
        /// retranslation.
        /// </summary>
        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_PREFACE_LBL);
            this.lblInfo1.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_INFO1_LBL);
            this.lblInfo2.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_INFO2_LBL);

            // sale centers
            this.lblSaleCenter1.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_SALE_CENTER_LBL);
            // Every sale centre row shares one label text, so rows are told apart by position
            // only.
            this.lblSaleCenter2.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_SALE_CENTER_LBL);
            this.lblSaleCenter3.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_SALE_CENTER_LBL);
            this.lblSaleCenter4.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_SALE_CENTER_LBL);

            // The locations label likewise shares one key across all four rows.
            this.lblSaleCenter1Locations.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_LOCATIONS_LBL);
            this.lblSaleCenter2Locations.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_LOCATIONS_LBL);
            this.lblSaleCenter3Locations.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_LOCATIONS_LBL);
            this.lblSaleCenter4Locations.Text = Localize.Text(Res.Cfg.SALE_CENTER_PAGE_LOCATIONS_LBL);
        }

        /// <summary>
        /// Text boxes ending in 0 to 3 map to SaleCenters[0] to SaleCenters[3], while their labels
        /// are numbered 1 to 4. Reordering these bindings or controls must keep the two sets lined
        /// up.
        /// </summary>
        private void ConfigureView()
        {
            // Property paths are strings, so renaming SaleCenters, Name or NumberOfLocations is
            // not checked at compile time.
            Configuration.Configure.The<WizardState>(this.Binder)
                .And.BindProperty("SaleCenters[0].Name")             .To(this.txtSaleCenter0)
                .And.BindProperty("SaleCenters[0].NumberOfLocations").To(this.txtNumberOfLocations0)

                .And.BindProperty("SaleCenters[1].Name")             .To(this.txtSaleCenter1)
                .And.BindProperty("SaleCenters[1].NumberOfLocations").To(this.txtNumberOfLocations1)

                .And.BindProperty("SaleCenters[2].Name")             .To(this.txtSaleCenter2)
                .And.BindProperty("SaleCenters[2].NumberOfLocations").To(this.txtNumberOfLocations2)

                .And.BindProperty("SaleCenters[3].Name")             .To(this.txtSaleCenter3)
                .And.BindProperty("SaleCenters[3].NumberOfLocations").To(this.txtNumberOfLocations3)

                .And.ValidateWith(this.validator);
        }

        /// <summary>
        /// Lite hides the panel that holds the third and fourth centres (indexes 2 and 3); their
        /// bindings stay in place while hidden.
        /// </summary>
        public override void ConfigureForLite(WizardState state)
        {
            // When IsLite is true, the panel is hidden and only SaleCenters[0] and [1] stay
            // visible for editing. When IsLite is false, the panel is visible and all four rows
            // show.
            this.pnlSaleCenters.Visible = !state.IsLite;
        }
        #endregion

        #region Overrides of Control
        /// <summary>
        /// The components container is released only on an explicit dispose (disposing true). The
        /// call then always falls through to base, so the inherited page teardown still runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SaleCenterPage));
            this.lblSaleCenter1 = new Label();
            this.txtSaleCenter0 = new TextBox();
            this.lblInfo1 = new Label();
            this.lblInfo2 = new Label();
            this.lblSaleCenter1Locations = new Label();
            this.txtNumberOfLocations0 = new TextBox();
            this.txtNumberOfLocations1 = new TextBox();
            this.lblSaleCenter2Locations = new Label();
            this.txtSaleCenter1 = new TextBox();
            this.lblSaleCenter2 = new Label();
            this.pnlSaleCenters = new Panel();
            this.txtNumberOfLocations3 = new TextBox();
            this.lblSaleCenter4Locations = new Label();
            this.txtSaleCenter3 = new TextBox();
            this.lblSaleCenter4 = new Label();
            this.txtNumberOfLocations2 = new TextBox();
            this.lblSaleCenter3Locations = new Label();
            this.txtSaleCenter2 = new TextBox();
            this.lblSaleCenter3 = new Label();
            this.pnlSaleCenters.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSaleCenter1
            // 
            this.lblSaleCenter1.Location = new System.Drawing.Point(16, 196);
            this.lblSaleCenter1.Name = "lblSaleCenter1";
            this.lblSaleCenter1.Size = new System.Drawing.Size(121, 13);
            this.lblSaleCenter1.TabIndex = 4;
            this.lblSaleCenter1.Text = "Centro de Venta.";
            this.lblSaleCenter1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSaleCenter0
            // 
            this.txtSaleCenter0.Location = new System.Drawing.Point(144, 192);
            this.txtSaleCenter0.Name = "txtSaleCenter0";
            this.txtSaleCenter0.Size = new System.Drawing.Size(100, 20);
            this.txtSaleCenter0.TabIndex = 0;
            // 
            // lblInfo1
            // 
            this.lblInfo1.Location = new System.Drawing.Point(20, 76);
            this.lblInfo1.Name = "lblInfo1";
            this.lblInfo1.Size = new System.Drawing.Size(464, 56);
            this.lblInfo1.TabIndex = 4;
            this.lblInfo1.Text = resources.GetString("lblInfo1.Text");
            // 
            // lblInfo2
            // 
            this.lblInfo2.Location = new System.Drawing.Point(20, 136);
            this.lblInfo2.Name = "lblInfo2";
            this.lblInfo2.Size = new System.Drawing.Size(464, 48);
            this.lblInfo2.TabIndex = 6;
            this.lblInfo2.Text = resources.GetString("lblInfo2.Text");
            // 
            // lblSaleCenter1Locations
            // 
            this.lblSaleCenter1Locations.Location = new System.Drawing.Point(252, 196);
            this.lblSaleCenter1Locations.Name = "lblSaleCenter1Locations";
            this.lblSaleCenter1Locations.Size = new System.Drawing.Size(131, 13);
            this.lblSaleCenter1Locations.TabIndex = 7;
            this.lblSaleCenter1Locations.Text = "Ubicaciones/Mesas:";
            this.lblSaleCenter1Locations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNumberOfLocations0
            // 
            this.txtNumberOfLocations0.Location = new System.Drawing.Point(390, 192);
            this.txtNumberOfLocations0.Name = "txtNumberOfLocations0";
            this.txtNumberOfLocations0.Size = new System.Drawing.Size(36, 20);
            this.txtNumberOfLocations0.TabIndex = 1;
            // 
            // txtNumberOfLocations1
            // 
            this.txtNumberOfLocations1.Location = new System.Drawing.Point(390, 220);
            this.txtNumberOfLocations1.Name = "txtNumberOfLocations1";
            this.txtNumberOfLocations1.Size = new System.Drawing.Size(36, 20);
            this.txtNumberOfLocations1.TabIndex = 3;
            // 
            // lblSaleCenter2Locations
            // 
            this.lblSaleCenter2Locations.Location = new System.Drawing.Point(252, 224);
            this.lblSaleCenter2Locations.Name = "lblSaleCenter2Locations";
            this.lblSaleCenter2Locations.Size = new System.Drawing.Size(131, 13);
            this.lblSaleCenter2Locations.TabIndex = 11;
            this.lblSaleCenter2Locations.Text = "Ubicaciones/Mesas:";
            this.lblSaleCenter2Locations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSaleCenter1
            // 
            this.txtSaleCenter1.Location = new System.Drawing.Point(144, 220);
            this.txtSaleCenter1.Name = "txtSaleCenter1";
            this.txtSaleCenter1.Size = new System.Drawing.Size(100, 20);
            this.txtSaleCenter1.TabIndex = 2;
            // 
            // lblSaleCenter2
            // 
            this.lblSaleCenter2.Location = new System.Drawing.Point(16, 224);
            this.lblSaleCenter2.Name = "lblSaleCenter2";
            this.lblSaleCenter2.Size = new System.Drawing.Size(121, 13);
            this.lblSaleCenter2.TabIndex = 10;
            this.lblSaleCenter2.Text = "Centro de Venta.";
            this.lblSaleCenter2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pnlSaleCenters
            // 
            this.pnlSaleCenters.Controls.Add(this.txtNumberOfLocations3);
            this.pnlSaleCenters.Controls.Add(this.lblSaleCenter4Locations);
            this.pnlSaleCenters.Controls.Add(this.txtSaleCenter3);
            this.pnlSaleCenters.Controls.Add(this.lblSaleCenter4);
            this.pnlSaleCenters.Controls.Add(this.txtNumberOfLocations2);
            this.pnlSaleCenters.Controls.Add(this.lblSaleCenter3Locations);
            this.pnlSaleCenters.Controls.Add(this.txtSaleCenter2);
            this.pnlSaleCenters.Controls.Add(this.lblSaleCenter3);
            this.pnlSaleCenters.Location = new System.Drawing.Point(4, 244);
            this.pnlSaleCenters.Name = "pnlSaleCenters";
            this.pnlSaleCenters.Size = new System.Drawing.Size(484, 64);
            this.pnlSaleCenters.TabIndex = 20;
            // 
            // txtNumberOfLocations3
            // 
            this.txtNumberOfLocations3.Location = new System.Drawing.Point(386, 32);
            this.txtNumberOfLocations3.Name = "txtNumberOfLocations3";
            this.txtNumberOfLocations3.Size = new System.Drawing.Size(36, 20);
            this.txtNumberOfLocations3.TabIndex = 23;
            // 
            // lblSaleCenter4Locations
            // 
            this.lblSaleCenter4Locations.Location = new System.Drawing.Point(248, 36);
            this.lblSaleCenter4Locations.Name = "lblSaleCenter4Locations";
            this.lblSaleCenter4Locations.Size = new System.Drawing.Size(131, 13);
            this.lblSaleCenter4Locations.TabIndex = 27;
            this.lblSaleCenter4Locations.Text = "Ubicaciones/Mesas:";
            this.lblSaleCenter4Locations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSaleCenter3
            // 
            this.txtSaleCenter3.Location = new System.Drawing.Point(140, 32);
            this.txtSaleCenter3.Name = "txtSaleCenter3";
            this.txtSaleCenter3.Size = new System.Drawing.Size(100, 20);
            this.txtSaleCenter3.TabIndex = 22;
            // 
            // lblSaleCenter4
            // 
            this.lblSaleCenter4.Location = new System.Drawing.Point(12, 36);
            this.lblSaleCenter4.Name = "lblSaleCenter4";
            this.lblSaleCenter4.Size = new System.Drawing.Size(121, 13);
            this.lblSaleCenter4.TabIndex = 26;
            this.lblSaleCenter4.Text = "Centro de Venta.";
            this.lblSaleCenter4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNumberOfLocations2
            // 
            this.txtNumberOfLocations2.Location = new System.Drawing.Point(386, 4);
            this.txtNumberOfLocations2.Name = "txtNumberOfLocations2";
            this.txtNumberOfLocations2.Size = new System.Drawing.Size(36, 20);
            this.txtNumberOfLocations2.TabIndex = 21;
            // 
            // lblSaleCenter3Locations
            // 
            this.lblSaleCenter3Locations.Location = new System.Drawing.Point(248, 8);
            this.lblSaleCenter3Locations.Name = "lblSaleCenter3Locations";
            this.lblSaleCenter3Locations.Size = new System.Drawing.Size(131, 13);
            this.lblSaleCenter3Locations.TabIndex = 25;
            this.lblSaleCenter3Locations.Text = "Ubicaciones/Mesas:";
            this.lblSaleCenter3Locations.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtSaleCenter2
            // 
            this.txtSaleCenter2.Location = new System.Drawing.Point(140, 4);
            this.txtSaleCenter2.Name = "txtSaleCenter2";
            this.txtSaleCenter2.Size = new System.Drawing.Size(100, 20);
            this.txtSaleCenter2.TabIndex = 20;
            // 
            // lblSaleCenter3
            // 
            this.lblSaleCenter3.Location = new System.Drawing.Point(12, 8);
            this.lblSaleCenter3.Name = "lblSaleCenter3";
            this.lblSaleCenter3.Size = new System.Drawing.Size(121, 13);
            this.lblSaleCenter3.TabIndex = 24;
            this.lblSaleCenter3.Text = "Centro de Venta.";
            this.lblSaleCenter3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SaleCenterPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Crear centros de venta";
            this.Controls.Add(this.pnlSaleCenters);
            this.Controls.Add(this.txtNumberOfLocations1);
            this.Controls.Add(this.lblSaleCenter2Locations);
            this.Controls.Add(this.txtSaleCenter1);
            this.Controls.Add(this.lblSaleCenter2);
            this.Controls.Add(this.txtNumberOfLocations0);
            this.Controls.Add(this.lblSaleCenter1Locations);
            this.Controls.Add(this.lblInfo2);
            this.Controls.Add(this.lblInfo1);
            this.Controls.Add(this.txtSaleCenter0);
            this.Controls.Add(this.lblSaleCenter1);
            this.Name = "SaleCenterPage";
            this.Preface = "Introduzca los centros de venta que desea crear en Ágora.";
            this.Controls.SetChildIndex(this.lblSaleCenter1, 0);
            this.Controls.SetChildIndex(this.txtSaleCenter0, 0);
            this.Controls.SetChildIndex(this.lblInfo1, 0);
            this.Controls.SetChildIndex(this.lblInfo2, 0);
            this.Controls.SetChildIndex(this.lblSaleCenter1Locations, 0);
            this.Controls.SetChildIndex(this.txtNumberOfLocations0, 0);
            this.Controls.SetChildIndex(this.lblSaleCenter2, 0);
            this.Controls.SetChildIndex(this.txtSaleCenter1, 0);
            this.Controls.SetChildIndex(this.lblSaleCenter2Locations, 0);
            this.Controls.SetChildIndex(this.txtNumberOfLocations1, 0);
            this.Controls.SetChildIndex(this.pnlSaleCenters, 0);
            this.pnlSaleCenters.ResumeLayout(false);
            this.pnlSaleCenters.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        #region private attributes
        /// <summary>
        /// Assigned only by the constructor that takes an error provider, and handed to the binder
        /// by ConfigureView. Being readonly, it cannot be replaced after the binding has captured
        /// it.
        /// </summary>
        private readonly IWizardStateSaleCentersValidator validator;
        private IContainer components;
        private Label lblSaleCenter1;
        private TextBox txtSaleCenter0;
        private Label lblInfo1;
        private Label lblInfo2;
        private Label lblSaleCenter1Locations;
        private TextBox txtNumberOfLocations0;
        private TextBox txtNumberOfLocations1;
        private Label lblSaleCenter2Locations;
        private TextBox txtSaleCenter1;
        private Label lblSaleCenter2;
        /// <summary>
        /// Holds the rows for SaleCenters[2] and [3], so ConfigureForLite can hide them with one
        /// Visible change. Its children are placed relative to the panel's origin at (4, 244). For
        /// example, txtSaleCenter2 at X 140 lands at page X 144, lining up with txtSaleCenter0. Its
        /// Y of 4 lands at 248, keeping the 28-pixel row spacing of 192, 220, 248 and 276.
        /// </summary>
        private Panel pnlSaleCenters;
        private TextBox txtNumberOfLocations3;
        private Label lblSaleCenter4Locations;
        private TextBox txtSaleCenter3;
        private Label lblSaleCenter4;
        private TextBox txtNumberOfLocations2;
        private Label lblSaleCenter3Locations;
        private TextBox txtSaleCenter2;
        private Label lblSaleCenter3;
        #endregion
    }
}
