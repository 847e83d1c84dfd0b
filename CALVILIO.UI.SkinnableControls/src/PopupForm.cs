using System.Drawing;
using System.Windows.Forms;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// Borderless dialog of the device screens. Its top band shows the form's Image and its Text as
    /// the title, so the screens place their controls below it; a line in the skin's accent colour
    /// frames the form.
    /// </summary>
    public class PopupForm : Form
    {
        private const int HeaderImageSize = 48;
        private Image image;

        public PopupForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            DoubleBuffered = true;
        }

        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                Invalidate();
            }
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var g = e.Graphics;
            int left = 20;
            if (image != null)
            {
                g.DrawImage(image, new Rectangle(left, 18, HeaderImageSize, HeaderImageSize));
                left += HeaderImageSize + 12;
            }
            using (var font = new Font(Font.FontFamily, 14f, FontStyle.Bold))
            {
                TextRenderer.DrawText(g, Text, font, new Rectangle(left, 18, ClientSize.Width - left - 20, HeaderImageSize), ForeColor,
                    TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            }
            using (var pen = new Pen(SkinManager.CurrentSkin.AccentColor))
            {
                g.DrawRectangle(pen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
