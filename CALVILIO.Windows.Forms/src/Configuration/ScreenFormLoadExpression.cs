/*
 * Runs an action when the form raises Load, before it is first shown; Do subscribes a handler
 * ignoring both arguments and returns the parent expression.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenFormLoadExpression {
    private readonly Form form;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenFormLoadExpression(Form form, ScreenConfigurationExpression parentExpression) {
        this.form = form;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(Action action) {
        form.Load += (_, _) => action.Invoke();
        return parentExpression;
    }
}
