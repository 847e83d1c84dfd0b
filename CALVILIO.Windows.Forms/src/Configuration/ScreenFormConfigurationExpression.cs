/*
 * Sets form-level appearance inside a fluent chain: HasIcon assigns the form's icon, then returns
 * the parent expression so configuration can continue with other items.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenFormConfigurationExpression {
    private readonly Form form;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenFormConfigurationExpression(Form form, ScreenConfigurationExpression parentExpression) {
        this.form = form;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression HasIcon(Icon icon) {
        form.Icon = icon;
        return parentExpression;
    }
}
