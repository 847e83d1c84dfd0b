/*
 * Marks a control as in error by placing a 32x32 error icon just to its right in the same parent,
 * and keeps the message for each control. Clicking the icon shows that message through
 * IMessageBoxProvider. Calling SetError again replaces the earlier icon.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.UI.SkinnableControls;
using CALVILIO.Windows.Forms;

namespace CALVILIO.POS.NativeBridge.Controls
{
    public class PosErrorProvider : IErrorProvider
    {
        private readonly Dictionary<Control, string> errors;
        private readonly IMessageBoxProvider messageBox;
        private readonly Dictionary<Control, PictureBox> pictureBoxes;

        public PosErrorProvider(IMessageBoxProvider messageBox)
        {
            this.messageBox = messageBox;
            errors = new Dictionary<Control, string>();
            pictureBoxes = new Dictionary<Control, PictureBox>();
        }

        public void SetError(Control control, string message)
        {
            // The icon is added to the parent's Controls, so a control without a parent cannot get
            // one.
            Check.Require(control.Parent != null, "No se puede establecer el error para el control {0}/{1} porque es huérfano".F(control.GetType().Name, control.Text));

            errors[control] = message;

            if (pictureBoxes.ContainsKey(control))
                control.Parent.Controls.Remove(pictureBoxes[control]);

            var pb = new PictureBox();
            pictureBoxes[control] = pb;

            pb.Image = SkinManager.CurrentSkin.Icons.Error;
            pb.Size = new Size(32, 32);

            pb.SizeMode = PictureBoxSizeMode.StretchImage;
            // A null or empty message still replaces the entry and the icon, but leaves the new
            // icon hidden.
            pb.Visible = !string.IsNullOrEmpty(message);

            control.Parent.Controls.Add(pb);
            // Example: a control at (10, 20) that is 100 wide puts the icon at (112, 22).
            pb.Location = new Point(control.Location.X + control.Size.Width + 2, control.Location.Y + 2);

            pb.Click +=
                (s, e) =>
                {
                    messageBox.Show(message, Localize.Text(Res.Common.ERROR),
                                MessageBoxIcon.None);
                };
        }

        public string GetError(Control control)
        {
            // Controls never passed to SetError yield an empty string.
            return errors.ContainsKey(control) ? errors[control] : string.Empty;
        }
    }
}
