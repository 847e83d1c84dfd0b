/*
 * String helpers: null-or-empty test, string.Format shortcuts, parsing of fixed day-first date
 * formats, and lookup of an enum value by its description. ToEnum goes through EnumEx.GetValues
 * and GetDescription, so it matches the text that GetDescription returns, not necessarily the
 * member name.
 */
using System;
using System.Globalization;
using JetBrains.Annotations;

namespace CALVILIO.Common.Extensions
{
    public static class StringExtensions
    {
        [StringFormatMethod("string")]
        public static bool IsNullOrEmpty(this string @string)
        {
            return string.IsNullOrEmpty(@string);
        }

        /// <summary>
        /// Shorthand for FormatWith with the same arguments.
        /// </summary>
        public static string F(this string @string, params object[] args)
        {
            return @string.FormatWith(args);
        }

        [StringFormatMethod("string")]
        public static string FormatWith(this string @string, params object[] args)
        {
            return string.Format(@string, args);
        }

        /// <summary>
        /// Needs exactly two-digit day, two-digit month and four-digit year separated by slashes;
        /// anything else throws FormatException.
        /// </summary>
        public static DateTime ToDate(this string @string)
        {
            return DateTime.ParseExact(@string, "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same layout plus 24-hour time with seconds; missing seconds throw FormatException.
        /// </summary>
        public static DateTime ToDateTime(this string @string)
        {
            return DateTime.ParseExact(@string, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        public static TEnum ToEnum<TEnum>(this string @string)
        {
            Type enumType = typeof(TEnum);
            if (!enumType.IsEnum) throw new ArgumentException("El tipo tiene que ser un tipo enumerado");

            // System here resolves to CALVILIO.Common.System, the enclosing project's namespace,
            // not the framework's.
            Array values = System.EnumEx.GetValues(enumType);
            foreach (Enum value in values)
            {
                // Case-sensitive exact comparison; the first member whose description matches
                // wins.
                if (value.GetDescription() == @string)
                {
                    return (TEnum)(object)value;
                }
            }

            throw new ArgumentException("El valor {0} no se corresponde con ningún valor válido".FormatWith(@string));
        }
    }
}
