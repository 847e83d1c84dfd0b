using System;
using System.Globalization;

namespace CALVILIO.POS.Infrastructure.Printing
{
    /// <summary>
    /// Reads and writes the sizes of a report definition ("30pt", "2.5cm", "1in") in points: an
    /// inch is 72 points, a pica 12. A size with no unit is taken as points.
    /// </summary>
    public static class UnitParsing
    {
        public static decimal ParsePoints(string size)
        {
            var text = size.Trim().ToLowerInvariant();
            var unit = text.Length > 2 && char.IsLetter(text[text.Length - 1]) ? text.Substring(text.Length - 2) : "pt";
            var number = decimal.Parse(char.IsLetter(text[text.Length - 1]) ? text.Substring(0, text.Length - 2) : text, NumberStyles.Number, CultureInfo.InvariantCulture);
            switch (unit)
            {
                case "pt": return number;
                case "pc": return number * 12m;
                case "in": return number * 72m;
                case "cm": return number * 72m / 2.54m;
                case "mm": return number * 72m / 25.4m;
                default: throw new FormatException("Unidad de medida no válida: " + size);
            }
        }

        public static string FormatAsPoints(decimal points)
        {
            return points.ToString("0.####", CultureInfo.InvariantCulture) + "pt";
        }
    }
}
