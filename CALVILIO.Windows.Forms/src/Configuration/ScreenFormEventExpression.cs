/*
 * Form-specific event step that inherits the control event options and adds Load and Closing. Each
 * property read builds a fresh step sharing this form and parent expression.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms.Configuration;

public class ScreenFormEventExpression : ScreenControlConfigurationExpression {
    private readonly Form form;
    private readonly ScreenConfigurationExpression parentExpression;

    public ScreenFormEventExpression(Form form, ScreenConfigurationExpression parentExpression) : base(form, parentExpression) {
        this.form = form;
        this.parentExpression = parentExpression;
    }

    public ScreenFormLoadExpression Load {
        get {
            return new ScreenFormLoadExpression(form, parentExpression);
        }
    }

    public ScreenFormClosingExpression Closing {
        get {
            return new ScreenFormClosingExpression(form, parentExpression);
        }
    }

    public override ScreenControlKeyDownExpression KeyDown(Keys key) {
        // KeyPreview lets the form see key events before the focused child control; without it,
        // keys typed into a child would never reach this handler.
        form.KeyPreview = true;
        return base.KeyDown(key);
    }

    public override ScreenControlKeyPressExpression KeyPress(char key) {
        form.KeyPreview = true;
        return base.KeyPress(key);
    }
}
