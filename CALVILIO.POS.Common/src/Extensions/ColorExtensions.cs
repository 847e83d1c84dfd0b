using System.Drawing;

namespace CALVILIO.POS.Common.Extensions
{
    /// <summary>
    /// Rebuilding from the ARGB value drops any known or system colour name, so ToHtml returns
    /// "#RRGGBB" instead of a name.
    /// </summary>
    public static class ColorExtensions
    {
        /// <summary>
        /// Convert a color into its hexadecimal representation
        /// </summary>
        public static string ToHexadecimal(this Color color)
        {
            return ColorTranslator.ToHtml(Color.FromArgb(color.ToArgb()));
        }

        /// <summary>
        /// Convert a color into its RGB representation
        /// </summary>
        public static string ToRGB(this Color color)
        {
            return string.Format("{0:D},{1:D},{2:D}", color.R, color.G, color.B);
        }
    }
}
