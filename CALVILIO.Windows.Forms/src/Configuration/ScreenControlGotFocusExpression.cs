/*
 * Runs an action each time the wrapped control receives focus; the base class's Do subscribes it
 * through WireEvent.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlGotFocusExpression : ScreenControlEventExpression {
    public ScreenControlGotFocusExpression(Control control, ScreenConfigurationExpression parentExpression) : base(control, parentExpression) { }

    protected override void WireEvent(Action action) {
        Control.GotFocus += (b, c) => action.Invoke();
    }
}
