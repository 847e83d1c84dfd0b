/*
 * Runs an action on every Click of the wrapped control: the base class's Do calls WireEvent, which
 * subscribes a handler that ignores the event arguments.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenControlClickExpression : ScreenControlEventExpression {
    public ScreenControlClickExpression(Control control, ScreenConfigurationExpression parentExpression) : base(control, parentExpression) { }

    protected override void WireEvent(Action action) {
        Control.Click += (b, c) => action.Invoke();
    }
}
