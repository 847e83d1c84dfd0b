/*
 * Formats one value for a StringTemplate renderer. The value becomes text in the given culture,
 * and alignment and width options are read from the format name. If a width is given, the text is
 * fitted to it by padding or by cutting.
 */
using System;
using System.Globalization;
using Antlr4.StringTemplate;

namespace CALVILIO.POS.Infrastructure.Printing
{
    /// <summary>
    /// Renders text for fixed-width tickets. The format holds '&amp;'-separated options:
    /// "align=left|middle|right" and "length=N" fit the text to N columns, padding it or cutting it.
    /// Other options are ignored.
    /// </summary>
    public class TextRenderer : IAttributeRenderer
    {
        /// <summary>
        /// A null value renders as empty text, so with "length=3" it still yields three spaces.
        /// </summary>
        public virtual string ToString(object o, string formatName, CultureInfo culture)
        {
            var text = o == null ? string.Empty : Convert.ToString(o, culture);
            // With no format name the converted text is returned as it is, never padded or cut.
            if (string.IsNullOrEmpty(formatName))
                return text;

            var align = "left";
            int? length = null;
            // Options are read left to right, so a repeated option keeps its last value, e.g.
            // "length=5&length=8" gives 8.
            foreach (var option in formatName.Split('&'))
            {
                // An option needs exactly one '=', so "length" alone or "align=a=b" is skipped.
                var parts = option.Split('=');
                if (parts.Length != 2)
                    continue;
                var name = parts[0].Trim().ToLowerInvariant();
                // Any align value other than "right" or "middle" falls through to the default left
                // alignment.
                if (name == "align")
                    align = parts[1].Trim().ToLowerInvariant();
                else if (name == "length" && int.TryParse(parts[1].Trim(), out var value))
                    length = value;
            }
            if (length == null)
                return text;

            // A negative length counts as zero, so the text is cut to empty.
            var width = Math.Max(0, length.Value);
            // Text as long as the width or longer is cut on the right whatever the alignment, e.g.
            // "abcdef" with length=4 gives "abcd".
            if (text.Length >= width)
                return text.Substring(0, width);
            switch (align)
            {
                case "right":
                    return text.PadLeft(width);
                case "middle":
                    // Puts half the spare room on the left, rounded down, and the rest on the
                    // right, e.g. "ab" at width 7 pads left to 4 ("  ab") and then right to 7 ("
                    // ab   ").
                    return text.PadLeft(text.Length + (width - text.Length) / 2).PadRight(width);
                default:
                    return text.PadRight(width);
            }
        }
    }
}
