/*
 * Runs an action when the wrapped control raises KeyPress with one specific character. Do
 * subscribes a filtering handler, then returns the parent expression for further configuration.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlKeyPressExpression {
    private readonly Control control;
    private readonly char key;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenControlKeyPressExpression(Control control, char key, ScreenConfigurationExpression parentExpression) {
        this.control = control;
        this.key = key;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(Action action) {
        control.KeyPress += (sender, args) => {
            // KeyChar is the typed character, so 'a' and 'A' are different matches; KeyChar
            // constants suit this comparison.
            if (args.KeyChar == key) {
                action.Invoke();
            }
        };
        return parentExpression;
    }
}
