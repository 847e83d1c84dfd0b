/*
 * Modal dialog that lets the user pick a skin from a list and shows a preview. The caller sets
 * SelectedSkin and then AvailableSkins, which fills the combo and preselects that skin. Each combo
 * change replaces SelectedSkin and the preview. Accept and Cancel only set DialogResult, so the
 * caller reads SelectedSkin after the dialog closes.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms.Configuration;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    public partial class SelectSkinConfigurationDialog : Form
    {
        private SkinInfo selectedSkin;
        private SkinInfo[] availableSkins;

        /// <summary>
        /// Constructor por default.
        /// </summary>
        public SelectSkinConfigurationDialog()
        {
            // This must run before the wiring below, which uses the controls it creates.
            InitializeComponent();

            // event handlers
            Configure.TheScreen()
                .And.On(btnCancel).Click.Do(Cancel)
                .And.On(btnSelect).Click.Do(SaveSkin)
                .And.The(this).HasIcon(SkinManager.CurrentSkin.Icons.ApplicationIcon)
                .And.On(this).Load.Do(delegate { pctBoxSkin.Image = GetAllSkins().First(skin => skin.Name == cmbSkins.Text).Preview; });
            cmbSkins.SelectedValueChanged += (x,y) =>
            {
                // This also fires when the AvailableSkins setter preselects an item, so
                // SelectedSkin is then replaced by the matching entry from the assigned array.
                selectedSkin = availableSkins.First(skin => skin.Name == cmbSkins.Text);
                pctBoxSkin.Image = selectedSkin.Preview;
            };

            // Replaces the designer's fixed captions with localized texts.
            Text = Localize.Text(Res.Cfg.SELECT_SKIN);
            grpSelectSkin.Text = Localize.Text(Res.Cfg.SELECT_SKIN_GRP);
            lblSelectSkin.Text = Localize.Text(Res.Cfg.SELECT_SKIN_LBL);
            btnCancel.Text = Localize.Text(Res.Common.CANCEL_BTN);
            btnSelect.Text = Localize.Text(Res.Common.OK_BTN);
            
            // Stays empty until a caller assigns AvailableSkins.
            availableSkins = new SkinInfo[0];
        }

        private SkinInfo[] GetAllSkins()
        {
            return SkinManager.GetAllSkins().ToArray();
        }

        /// <summary>
        /// Gets or sets the skin selected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SkinInfo SelectedSkin
        {
            get { return selectedSkin; }
            set { selectedSkin = value; }
        }

        /// <summary>
        /// Sets the skins available.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SkinInfo[] AvailableSkins
        {
            set
            {
                // Rejects null or empty input. ToArray copies the input, so later changes by the
                // caller do not reach the dialog.
                Check.Require(value != null && value.Any(), "Debe asignar algún skin");
                availableSkins = value.ToArray();

                cmbSkins.Items.Clear();
                cmbSkins.Items.AddRange(availableSkins.Select(x => x.Name).ToArray());
                // This reads selectedSkin, so SelectedSkin must be set before AvailableSkins.
                cmbSkins.SelectedItem = selectedSkin.Name;
            }
        }

        private void SaveSkin()
        {
            // Setting DialogResult closes a form shown with ShowDialog. SelectedSkin already holds
            // the choice from the combo handler.
            DialogResult = DialogResult.OK;
        }

        private void Cancel()
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
