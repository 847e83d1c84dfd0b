/*
 * Runs an action when the wrapped control raises KeyDown for one specific key. Do subscribes a
 * filtering handler, then returns the parent expression so the chain continues.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlKeyDownExpression {
    private readonly Control control;
    private readonly Keys key;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenControlKeyDownExpression(Control control, Keys key, ScreenConfigurationExpression parentExpression) {
        this.control = control;
        this.key = key;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(Action action) {
        control.KeyDown += (sender, args) => {
            // KeyData includes modifier flags, so Keys.Enter matches only a bare Enter press,
            // never Shift+Enter.
            if (args.KeyData == key) {
                action.Invoke();
            }
        };
        return parentExpression;
    }
}
