/*
 * Runs an action on each Click of a tool strip item, such as a menu entry or toolbar button, then
 * returns the parent expression to continue configuration.
 */
using System;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenToolStripItemClickExpression {
    private readonly ScreenConfigurationExpression parentExpression;
    private readonly ToolStripItem toolStripItem;

    public ScreenToolStripItemClickExpression(ToolStripItem toolStripItem, ScreenConfigurationExpression parentExpression) {
        this.toolStripItem = toolStripItem;
        this.parentExpression = parentExpression;
    }

    public ScreenConfigurationExpression Do(Action action) {
        toolStripItem.Click += (b, c) => action.Invoke();
        return parentExpression;
    }
}
