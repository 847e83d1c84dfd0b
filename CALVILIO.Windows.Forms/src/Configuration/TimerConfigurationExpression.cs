/*
 * Entry point for configuring a Windows Forms timer; reading Tick creates a tick step sharing the
 * timer and parent expression. Nothing here starts or stops the timer.
 */
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;

namespace CALVILIO.Windows.Forms.Configuration;

public class TimerConfigurationExpression {
    private readonly ScreenConfigurationExpression parentExpression;
    private readonly Timer timer;

    public TimerConfigurationExpression(Timer timer, ScreenConfigurationExpression parentExpression) {
        this.timer = timer;
        this.parentExpression = parentExpression;
    }

    public TimerTickConfigurationExpression Tick {
        get { return new TimerTickConfigurationExpression(timer, parentExpression); }
    }
}
