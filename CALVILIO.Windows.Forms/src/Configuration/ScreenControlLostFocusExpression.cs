/*
 * Runs an action each time the wrapped control loses focus; the base class's Do subscribes it
 * through WireEvent.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlLostFocusExpression : ScreenControlEventExpression {
    public ScreenControlLostFocusExpression(Control control, ScreenConfigurationExpression parentExpression) : base(control, parentExpression) { }

    protected override void WireEvent(Action action) {
        Control.LostFocus += (b, c) => action.Invoke();
    }
}
