/*
 * Holds one look's palette and picture set: a dark flag picks the three base colours,
 * GetButtonColors maps a ButtonStyle and a button's own colours to back, fore and border, and
 * Icons draws its pictures in this skin's shade. Color.Empty in any of those outputs means "do not
 * paint", which CreatePreview honours. CreatePreview paints a 240x160 bitmap with a title bar, two
 * text lines and four sample buttons.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// One look of the application: its icons and the colours the skinned controls paint with.
    /// </summary>
    public class Skin
    {
        internal Skin(string name, bool dark)
        {
            Name = name;
            IsDark = dark;
            BackColor = dark ? Color.FromArgb(45, 45, 48) : Color.FromArgb(247, 247, 247);
            ForeColor = dark ? Color.FromArgb(230, 230, 230) : Color.FromArgb(40, 40, 40);
            AccentColor = dark ? Color.FromArgb(0, 122, 204) : Color.FromArgb(0, 103, 184);
            // SkinIcons keeps this skin and reads IsDark only when it first draws a picture, so
            // every picture takes the shade of the skin that owns it.
            Icons = new SkinIcons(this);
        }

        public SkinIcons Icons { get; }

        internal string Name { get; }

        internal bool IsDark { get; }

        internal Color BackColor { get; }

        internal Color ForeColor { get; }

        internal Color AccentColor { get; }

        /// <summary>
        /// Colours of a button of the given style. An empty back colour means no background; an
        /// empty border colour means no border. Configurable and Transparent take the button's own
        /// colours.
        /// </summary>
        internal void GetButtonColors(ButtonStyle style, Color ownBack, Color ownFore, out Color back, out Color fore, out Color border)
        {
            // Border starts empty, so only Basic and Skeleton, which set it, get a border; every
            // case assigns back and fore, as out parameters require on all paths.
            border = Color.Empty;
            switch (style)
            {
                case ButtonStyle.Configurable:
                    back = ownBack;
                    fore = ownFore;
                    break;
                case ButtonStyle.Transparent:
                    back = Color.Empty;
                    fore = ownFore;
                    break;
                case ButtonStyle.Basic:
                    back = IsDark ? Color.FromArgb(62, 62, 66) : Color.White;
                    fore = ForeColor;
                    border = IsDark ? Color.FromArgb(90, 90, 96) : Color.FromArgb(200, 200, 200);
                    break;
                case ButtonStyle.Danger:
                    back = Color.FromArgb(200, 50, 50);
                    fore = Color.White;
                    break;
                case ButtonStyle.Emphesized:
                    back = AccentColor;
                    fore = Color.White;
                    break;
                case ButtonStyle.Highlighted_No_Icon:
                    back = Color.FromArgb(255, 185, 0);
                    fore = Color.FromArgb(40, 40, 40);
                    break;
                case ButtonStyle.Neutral:
                    back = Color.FromArgb(150, 150, 150);
                    fore = Color.White;
                    break;
                case ButtonStyle.Secondary:
                    back = IsDark ? Color.FromArgb(100, 100, 106) : Color.FromArgb(90, 90, 90);
                    fore = Color.White;
                    break;
                case ButtonStyle.Skeleton:
                    // Skeleton has no fill, only accent text and an accent outline.
                    back = Color.Empty;
                    fore = AccentColor;
                    border = AccentColor;
                    break;
                case ButtonStyle.Tertiary:
                    back = IsDark ? Color.FromArgb(30, 60, 90) : Color.FromArgb(225, 238, 250);
                    fore = IsDark ? Color.White : AccentColor;
                    break;
                // Default, and any style value not listed above, gets a grey back and the skin's
                // fore colour.
                default:
                    back = IsDark ? Color.FromArgb(70, 70, 74) : Color.FromArgb(225, 225, 225);
                    fore = ForeColor;
                    break;
            }
        }

        /// <summary>
        /// A small picture of a window in this skin: its background, a title bar and a row of
        /// buttons in the main styles.
        /// </summary>
        internal Image CreatePreview()
        {
            // The caller owns the returned bitmap and must dispose it; the Graphics is disposed
            // before returning, so the drawing is complete.
            var preview = new Bitmap(240, 160);
            using (var g = Graphics.FromImage(preview))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.Clear(BackColor);
                using (var title = new SolidBrush(AccentColor))
                {
                    g.FillRectangle(title, 0, 0, 240, 28);
                }
                using (var font = new Font(FontFamily.GenericSansSerif, 10f, FontStyle.Bold))
                using (var text = new SolidBrush(Color.White))
                {
                    g.DrawString(Name, font, text, 8, 6);
                }
                // Default, Emphesized, Danger and Skeleton have fixed colours, so the own colours
                // passed below only affect styles not shown here.
                var styles = new[] { ButtonStyle.Default, ButtonStyle.Emphesized, ButtonStyle.Danger, ButtonStyle.Skeleton };
                for (int i = 0; i < styles.Length; i++)
                {
                    Color back, fore, border;
                    GetButtonColors(styles[i], BackColor, ForeColor, out back, out fore, out border);
                    // Buttons are 48 pixels wide on a 56-pixel step: i = 3 gives x from 180 to
                    // 228, leaving a 12-pixel margin to the right edge at 240.
                    var bounds = new Rectangle(12 + i * 56, 100, 48, 40);
                    // An empty back, as Skeleton returns, leaves the background showing, so
                    // Skeleton appears as an outline only.
                    if (!back.IsEmpty)
                    {
                        using (var brush = new SolidBrush(back))
                        {
                            g.FillRectangle(brush, bounds);
                        }
                    }
                    if (!border.IsEmpty)
                    {
                        using (var pen = new Pen(border))
                        {
                            g.DrawRectangle(pen, bounds);
                        }
                    }
                }
                // Two lines in the fore colour under the title bar suggest rows of text.
                using (var pen = new Pen(ForeColor))
                {
                    g.DrawLine(pen, 12, 50, 228, 50);
                    g.DrawLine(pen, 12, 66, 180, 66);
                }
            }
            return preview;
        }
    }
}
