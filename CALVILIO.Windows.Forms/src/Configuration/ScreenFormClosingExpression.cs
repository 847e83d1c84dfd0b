/*
 * Attaches a FormClosing handler to a form unchanged, so the handler can inspect and set the
 * event's Cancel flag; Do then returns the parent expression.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenFormClosingExpression {
    private readonly Form form;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenFormClosingExpression(Form form, ScreenConfigurationExpression parentExpression) {
        this.form = form;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(FormClosingEventHandler handler) {
        form.FormClosing += handler;
        return parentExpression;
    }
}
