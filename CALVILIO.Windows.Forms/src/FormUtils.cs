/*
 * Extension methods that focus a text box with all of its text selected, optionally replacing the
 * text first; Activate is an alias of ActivateTextBox.
 */
using System.Windows.Forms;

namespace CALVILIO.Windows.Forms
{
    public static class FormUtils
    {
        public static void ActivateTextBox(this TextBoxBase textBox)
        {
            textBox.Select( 0, textBox.Text.Length );
            textBox.Select();
        }

        public static void ActivateTextBox(this TextBoxBase textBox, string newText)
        {
            // The text is set first so the selection covers the new text.
            textBox.Text = newText;
			textBox.ActivateTextBox();
        }

        public static void Activate(this TextBoxBase textBox)
        {
			textBox.ActivateTextBox();
        }

        public static void Activate(this TextBoxBase textBox, string newText)
        {
			textBox.ActivateTextBox(newText);
        }
    }
}
