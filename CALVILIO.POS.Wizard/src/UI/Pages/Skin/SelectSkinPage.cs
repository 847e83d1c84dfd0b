/*
 * Lets the user pick a screen skin and see its preview. A ListControlBinder ties cmbSkins to
 * WizardState.SelectedSkin, lists each option by its Name and does not allow a null value. Each
 * selection change reloads the picture box from the chosen SkinInfo.
 */
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;
using CALVILIO.Windows.Forms.Configuration;
using CALVILIO.Windows.Forms.DataBinding;
using System;


namespace CALVILIO.POS.Wizard.UI.Pages.Skin
{
    public class SelectSkinPage : WizardInnerPage, ISelectSkinPage
    {
        private ListControlBinder<WizardState> listBinder;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox pbPreview;
        private System.Windows.Forms.ComboBox cmbSkins;
        private System.Windows.Forms.Label lblSelectSkin;


        public SelectSkinPage()
        {
            this.InitializeComponent();
        }

        public SelectSkinPage(IErrorProvider errorProvider)
            : base(errorProvider)
        {
            this.InitializeComponent();
            ConfigureView();
        }

        private void ConfigureView()
        {
            listBinder = new ListControlBinder<WizardState>(cmbSkins, "SelectedSkin", ErrorProvider);
            listBinder.ShowOptionProperty("Name");
            listBinder.AllowNullValue = false;
            cmbSkins.SelectedValueChanged += (object x, EventArgs y) => UpdatePreview();
            // Adds the combo binder to the page Binder's WizardState configuration, alongside the
            // value-changed handler set just above.
            Configure.The<WizardState>(Binder).Add(listBinder);


        }

        public override void Translate()
        {
            Caption = Localize.Text(Res.Cfg.SELECT_SKIN_PAGE_CAPTION_LBL);
            Preface = Localize.Text(Res.Cfg.SELECT_SKIN_PAGE_PREFACE_LBL);
            lblInfo.Text = Localize.Text(Res.Cfg.SELECT_SKIN_PAGE_INFO_LBL);
            lblSelectSkin.Text = Localize.Text(Res.Cfg.SELECT_SKIN_PAGE_SELECT_SKIN_LBL);
        }

        private void UpdatePreview()
        {
            // Requires a selected ListControlItem whose Value is a SkinInfo; the picture box is
            // stretched to show its Preview image.
            SkinInfo skinInfo = (cmbSkins.SelectedItem as ListControlItem).Value as SkinInfo;
            pbPreview.Image = skinInfo.Preview;
        }

        public override void BindTo(WizardState state)
        {
            // The items are filled first so the base binding can select the state's skin among
            // them, and the preview is refreshed last because it reads that selection.
            listBinder.FillWith(state.Skins);
            base.BindTo(state);
            UpdatePreview();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblInfo = new System.Windows.Forms.Label();
            this.pbPreview = new System.Windows.Forms.PictureBox();
            this.cmbSkins = new System.Windows.Forms.ComboBox();
            this.lblSelectSkin = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).BeginInit();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(20, 76);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(156, 76);
            this.lblInfo.TabIndex = 23;
            this.lblInfo.Text = "Los temas de pantalla permiten ajustar el aspecto de Ágora a sus gustos personales o a la decoración de su local.";
            // 
            // pbPreview
            // 
            this.pbPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbPreview.Location = new System.Drawing.Point(192, 76);
            this.pbPreview.Name = "pbPreview";
            this.pbPreview.Size = new System.Drawing.Size(288, 216);
            this.pbPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPreview.TabIndex = 25;
            this.pbPreview.TabStop = false;
            // 
            // cmbSkins
            // 
            this.cmbSkins.FormattingEnabled = true;
            this.cmbSkins.Location = new System.Drawing.Point(20, 176);
            this.cmbSkins.Name = "cmbSkins";
            this.cmbSkins.Size = new System.Drawing.Size(160, 21);
            this.cmbSkins.TabIndex = 26;
            // 
            // lblSelectSkin
            // 
            this.lblSelectSkin.Location = new System.Drawing.Point(20, 160);
            this.lblSelectSkin.Name = "lblSelectSkin";
            this.lblSelectSkin.Size = new System.Drawing.Size(156, 16);
            this.lblSelectSkin.TabIndex = 27;
            this.lblSelectSkin.Text = "Tema seleccionado:";
            // 
            // SelectSkinPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Caption = "Configurar aspecto gráfico";
            this.Controls.Add(this.lblSelectSkin);
            this.Controls.Add(this.cmbSkins);
            this.Controls.Add(this.pbPreview);
            this.Controls.Add(this.lblInfo);
            this.Name = "SelectSkinPage";
            this.Preface = "Seleccione el aspecto gráfico que prefiera";
            this.Controls.SetChildIndex(this.lblInfo, 0);
            this.Controls.SetChildIndex(this.pbPreview, 0);
            this.Controls.SetChildIndex(this.cmbSkins, 0);
            this.Controls.SetChildIndex(this.lblSelectSkin, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pbPreview)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
