using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// Label for section titles: its text with a line in the skin's accent colour along the
    /// bottom edge.
    /// </summary>
    public class TitleLabel : Label
    {
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(SkinManager.CurrentSkin.AccentColor, 2))
            {
                e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
            }
        }
    }
}
