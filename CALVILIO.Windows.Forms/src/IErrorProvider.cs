/*
 * Abstracts setting and reading error messages shown beside individual controls.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms;

public interface IErrorProvider {
    void SetError(Control control, string message);
    string GetError(Control control);
}
