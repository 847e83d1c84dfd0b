/*
 * String helpers for display and naming: changing case, padding and centring to fixed widths,
 * trimming trailing decimal zeros, building localized "copy of" text and escaping braces for
 * string.Format.
 */
using System;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class StringExtensions
    {
        public static string Capitalize(this string str)
        {
            // Needs a non-empty string, because str[0] throws on an empty one.
            return char.ToUpper(str[0]) + str.Substring(1);
        }

        public static string PadToLength(this string str, int length)
        {
            // Pads or cuts the string to the given width: "abc" at 5 gives "abc  ", and "abcdef"
            // at 3 gives "abc".
            return (str + new string(' ', length)).Substring(0, length);
        }

        public static string ToCamelCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            return char.ToLower(str[0]) + str.Substring(1);
        }

        /// <summary>
        /// The first character is kept as it is, and each later uppercase letter becomes an
        /// underscore plus its lowercase form, so "OrderLine" gives "Order_line".
        /// </summary>
        public static string ToSnakeCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            var builder = new StringBuilder();
            builder.Append(str[0]);
            for (var i = 1; i < str.Length; i++)
            {
                if (char.IsLetter(str[i]) && char.IsUpper(str[i]))
                    builder.Append("_").Append(char.ToLower(str[i]));
                else
                    builder.Append(str[i]);
            }

            return builder.ToString();
        }

        public static string ToKebabCase(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return str;

            var builder = new StringBuilder();
            builder.Append(char.ToLower(str[0]));

            for (var i = 1; i < str.Length; i++)
            {
                // A hyphen is added only when an uppercase letter follows a letter. So "OrderLine"
                // gives "order-line", "HTTP" gives "h-t-t-p" and "a1B" gives "a1b".
                if (char.IsUpper(str[i]) && char.IsLetter(str[i - 1]))
                    builder.Append("-");

                builder.Append(char.ToLower(str[i]));
            }

            return builder.ToString();
        }

        public static string AlignMiddle(this string str, int length)
        {
            if (str.Length > length)
                str = str.Substring(0, length);

            // Any odd extra space goes on the right: "ab" at width 7 gives mid 2 and lastLength 3,
            // so the result is "  ab   ".
            var mid = (length - str.Length)/2;
            var lastLength = length - str.Length - mid;
            return new string(' ', mid) + str + new string(' ', lastLength);
        }

        public static string TrimDecimals(this string str)
        {
            // Only strings that contain the currency separator are trimmed. With a "." separator,
            // "12.500" becomes "12.5" and "12.000" becomes "12".
            if (str.Contains(Currency.Separator))
                return str.TrimEnd('0').TrimEnd(Currency.Separator[0]);

            return str;
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return str == null || str.Trim() == "";
        }

        public static string GetCopyOfText(this string text)
        {
            // Null or empty text gives "" rather than a localized copy label.
            if (!string.IsNullOrEmpty(text))
                return Localize.Text(Res.Msg.MSG_COPY_OF, text);

            return "";
        }

        public static DateTime NextTuesday(this string text)
        {
            // The date parsed from the text is moved to StartOfWeek and then one day is added.
            return text.ToDate().StartOfWeek().AddDays(1);
        }

        public static string SanitizeFormatText(this string text)
        {
            // Doubling the braces makes string.Format print them literally, so "{0}" becomes
            // "{{0}}".
            return text
                       .Replace("{", "{{")
                       .Replace("}", "}}");
        }
    }
}
