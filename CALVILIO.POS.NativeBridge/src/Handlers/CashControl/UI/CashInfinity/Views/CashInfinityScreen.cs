/*
 * Lays controls out on a CashInfinity form relative to its current ClientSize. Size must therefore
 * run first, because AddLabel and AddButton measure from the client area it sets. Buttons are
 * numbered from the right edge.
 */
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI.CashInfinity.Views
{
    /// <summary>
    /// Layout shared by the CashInfinity screens: a message under the title, a status line and a
    /// row of buttons at the bottom.
    /// </summary>
    internal static class CashInfinityScreen
    {
        public static Label AddLabel(Form form, int top, int height, float size = 12F, FontStyle style = FontStyle.Regular)
        {
            // The label spans the form with 20-pixel margins. On a 485-wide form it starts at x=20
            // and is 445 wide.
            var label = new Label { Location = new Point(20, top), Size = new Size(form.ClientSize.Width - 40, height), Font = new Font("Microsoft Sans Serif", size, style) };
            form.Controls.Add(label);
            return label;
        }

        public static CALVILIO.UI.SkinnableControls.Button AddButton(Form form, int index, string text, Image image, System.Action onClick)
        {
            // Buttons sit 136 pixels apart (116 wide plus a 20-pixel gap) and 52 pixels above the
            // bottom. On a 485x260 form, index 0 lands at (349, 208) and index 1 at (213, 208).
            var button = new CALVILIO.UI.SkinnableControls.Button
            {
                Location = new Point(form.ClientSize.Width - 136 * (index + 1), form.ClientSize.Height - 52),
                Size = new Size(116, 40),
                Style = ButtonStyle.Skeleton,
                Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold),
                Text = text,
                Image = image,
                TextImageRelation = TextImageRelation.ImageBeforeText
            };
            button.Click += (x, y) => onClick();
            form.Controls.Add(button);
            return button;
        }

        public static void Size(Form form, int width, int height)
        {
            form.ClientSize = new Size(width, height);
            form.BackColor = Color.FromArgb(247, 247, 247);
            form.TopMost = true;
        }
    }
}
