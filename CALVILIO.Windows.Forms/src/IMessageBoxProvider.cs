/*
 * Abstracts message boxes behind an interface, in three button layouts: plain, Yes/No and
 * OK/Cancel. Each layout has an overload taking an owner view and one without.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms;

public interface IMessageBoxProvider {
    DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon);
    DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon);
    DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon);

    DialogResult Show(string text, string caption, MessageBoxIcon icon);
    DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon);
    DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon);
}
