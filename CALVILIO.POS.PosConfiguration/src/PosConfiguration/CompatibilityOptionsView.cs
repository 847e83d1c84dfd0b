/*
 * Explicit IView members pass the dialog result and both ShowDialog calls through to the Form's
 * own implementations, so presenters can drive the window through the interface alone.
 */
using System.Windows.Forms;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public partial class CompatibilityOptionsView : Form, ICompatibilityOptionsView
    {
        #region IView Members

        DialogResult IView.DialogResult
        {
            get { return DialogResult; }
            set { DialogResult = value; }
        }

        DialogResult IView.ShowDialog(IWin32Window owner)
        {
            return ShowDialog(owner);
        }

        DialogResult IView.ShowDialog()
        {
            return ShowDialog();
        }

        #endregion
    }
}
