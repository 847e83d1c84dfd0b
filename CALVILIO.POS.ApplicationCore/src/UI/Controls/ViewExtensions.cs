using System.Windows.Forms;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    public static class ViewExtensions
    {
        /// <summary>
        /// Shows a view or form as a modal dialog owned by the application's active form, so it
        /// stays in front of it; with no other active form it is shown unowned.
        /// </summary>
        public static DialogResult ShowOwnedDialog(this IWin32Window dialog)
        {
            var owner = Form.ActiveForm;
            var hasOwner = owner != null && !ReferenceEquals(owner, dialog);

            if (dialog is IView view)
            {
                return hasOwner ? view.ShowDialog(owner) : view.ShowDialog();
            }

            var form = (Form)dialog;
            return hasOwner ? form.ShowDialog(owner) : form.ShowDialog();
        }
    }
}
