/*
 * Formats a value as a decimal and hands the text to the base text renderer. Entries of the
 * '&'-separated format name that contain "precision" choose the number format. Every other entry
 * is rejoined with '&' and passed on.
 */
using System;
using System.Globalization;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Infrastructure.Printing
{
    public class DecimalRenderer : TextRenderer
    {
        public override string ToString(object o, string formatName, CultureInfo culture)
        {
            var formats = string.IsNullOrEmpty(formatName) ? Array.Empty<string>() : formatName.Split('&');
            var str = Convert.ToDecimal(o).ToString(culture);
            var aux = "";
            foreach (var format in formats)
            {
                if (format.ToLower().Contains("precision"))
                {
                    // An entry is expected in the form precision=X. CNS, in any case, uses
                    // Currency.ToCurrencyNoSymbolString, and anything else is a numeric format
                    // string, so precision=N2 gives two decimals. A later precision entry
                    // overrides an earlier one.
                    var precision = format.Split('=')[1];
                    var value = Convert.ToDecimal(o);
                    str = precision.ToUpper() == "CNS" ? Currency.ToCurrencyNoSymbolString(value) : Convert.ToDecimal(o).ToString(precision, culture);
                }
                else
                {
                    aux += format + "&";
                }
            }
            if (aux.EndsWith("&"))
            {
                aux = aux.Substring(0, aux.Length - 1);
            }
            return base.ToString(str, aux, culture);
        }
    }
}
