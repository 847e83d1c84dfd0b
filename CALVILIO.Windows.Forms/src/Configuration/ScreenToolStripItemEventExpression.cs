/*
 * Entry point for tool strip item events; reading Click creates a new click step bound to the same
 * item and parent expression, whose Do attaches the action.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenToolStripItemEventExpression {
    private readonly ScreenConfigurationExpression parentExpression;
    private readonly ToolStripItem toolStripItem;

    public ScreenToolStripItemEventExpression(ToolStripItem toolStripItem, ScreenConfigurationExpression parentExpression) {
        this.toolStripItem = toolStripItem;
        this.parentExpression = parentExpression;
    }

    public ScreenToolStripItemClickExpression Click {
        get {
            return new ScreenToolStripItemClickExpression(toolStripItem, parentExpression);
        }
    }
}
