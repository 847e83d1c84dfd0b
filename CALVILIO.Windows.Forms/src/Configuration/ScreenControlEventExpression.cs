/*
 * Base for fluent steps that attach an action to one control event. Do passes the action to the
 * subclass's WireEvent, then returns the parent expression so configuration can continue.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public abstract class ScreenControlEventExpression {
    private readonly Control control;
    private readonly ScreenConfigurationExpression parentExpression;

    protected abstract void WireEvent(Action action);

    public ScreenControlEventExpression(Control control, ScreenConfigurationExpression parentExpression) {
        this.control = control;
        this.parentExpression = parentExpression;
    }

    protected Control Control { get { return control; } }

    /// <summary>
    /// Each call adds one more handler, so calling Do twice on the same control runs both actions.
    /// </summary>
    public ScreenConfigurationExpression Do(Action action) {
        WireEvent(action);
        return parentExpression;
    }
}
