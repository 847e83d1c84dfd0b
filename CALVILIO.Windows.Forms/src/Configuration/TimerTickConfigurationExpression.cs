/*
 * Runs an action on every Tick of a Windows Forms timer; Do subscribes a handler ignoring the
 * event arguments and returns the parent expression.
 */
using System;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace CALVILIO.Windows.Forms.Configuration;

public class TimerTickConfigurationExpression {
    private readonly ScreenConfigurationExpression parentExpression;
    private readonly Timer timer;

    public TimerTickConfigurationExpression(Timer timer, ScreenConfigurationExpression parentExpression) {
        this.timer = timer;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(Action action) {
        timer.Tick += (b, c) => action.Invoke();
        return parentExpression;
    }
}
