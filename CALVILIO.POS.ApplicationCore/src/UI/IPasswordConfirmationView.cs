/*
 * Declares a dialog that shows a message and caption and returns the WinForms DialogResult.
 */
using System.Windows.Forms;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI
{
  public interface IPasswordConfirmationView
  {
    DialogResult Show(string message, string caption);
  }
}
