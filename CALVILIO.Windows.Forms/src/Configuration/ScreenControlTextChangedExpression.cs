/*
 * Runs an action after each change of the wrapped control's Text; the base class's Do subscribes
 * it through WireEvent.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlTextChangedExpression : ScreenControlEventExpression {
    public ScreenControlTextChangedExpression(Control control, ScreenConfigurationExpression parentExpression) : base(control, parentExpression) { }

    protected override void WireEvent(Action action) {
        Control.TextChanged += (b, c) => action.Invoke();
    }
}
