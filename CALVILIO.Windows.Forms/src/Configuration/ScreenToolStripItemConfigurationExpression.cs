/*
 * Sets appearance of a tool strip item within a fluent chain: HasImage assigns the item's image
 * and returns the parent expression, so other screen items can follow.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenToolStripItemConfigurationExpression {
    private readonly ScreenConfigurationExpression parentExpression;
    private readonly ToolStripItem toolStripItem;

    public ScreenToolStripItemConfigurationExpression(ToolStripItem toolStripItem, ScreenConfigurationExpression parentExpression) {
        this.parentExpression = parentExpression;
        this.toolStripItem = toolStripItem;
    }

    public ScreenConfigurationExpression HasImage(Image image) {
        toolStripItem.Image = image;
        return parentExpression;
    }
}
