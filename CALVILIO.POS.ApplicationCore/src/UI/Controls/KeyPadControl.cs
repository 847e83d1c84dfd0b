using System;
using System.Linq;
using System.Windows.Forms;

namespace CALVILIO.POS.ApplicationCore.UI.Controls
{
    /// <summary>
    /// On-screen number pad for touch screens: digits, clear (C) and backspace (&lt;). It types
    /// into the input control of a form that last had the focus; UseInputControlsFrom names the
    /// form and the kind of control it serves.
    /// </summary>
    public class KeyPadControl : UserControl
    {
        private TextBoxBase target;

        public KeyPadControl()
        {
            var grid = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3, RowCount = 4 };
            for (int i = 0; i < 3; i++)
            {
                grid.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / 3));
            }
            for (int i = 0; i < 4; i++)
            {
                grid.RowStyles.Add(new RowStyle(SizeType.Percent, 25f));
            }

            foreach (var key in new[] { "7", "8", "9", "4", "5", "6", "1", "2", "3", "C", "0", "<" })
            {
                var button = new System.Windows.Forms.Button
                {
                    Text = key,
                    Dock = DockStyle.Fill,
                    FlatStyle = FlatStyle.Flat,
                    TabStop = false
                };
                button.Click += (sender, e) => Press(key);
                grid.Controls.Add(button);
            }
            Controls.Add(grid);
        }

        /// <summary>
        /// Serves every control of the given type (a text box type) inside the container, at any
        /// depth: the one that last got the focus receives the keys.
        /// </summary>
        public void UseInputControlsFrom(Control container, Type inputControlType)
        {
            foreach (var control in AllControls(container).Where(inputControlType.IsInstanceOfType).OfType<TextBoxBase>())
            {
                var input = control;
                input.Enter += (sender, e) => target = input;
            }
        }

        private static System.Collections.Generic.IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (var grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        private void Press(string key)
        {
            if (target == null || !target.Enabled || target.ReadOnly)
            {
                return;
            }

            if (key == "C")
            {
                target.Text = string.Empty;
            }
            else if (key == "<")
            {
                if (target.SelectionLength == 0 && target.SelectionStart > 0)
                {
                    target.SelectionStart--;
                    target.SelectionLength = 1;
                }
                target.SelectedText = string.Empty;
            }
            else if (!(target is NumericTextBox numeric) || numeric.Accepts(key[0]))
            {
                target.SelectedText = key;
            }
            target.Focus();
        }
    }
}
