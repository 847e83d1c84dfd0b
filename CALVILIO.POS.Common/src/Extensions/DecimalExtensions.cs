/*
 * Counts the significant decimal places of a decimal by formatting it as text and measuring after
 * the separator, ignoring trailing zeros.
 */
using System;
using System.Globalization;

namespace CALVILIO.POS.Common.Extensions
{
    public static class DecimalExtensions
    {
        public static int DecimalPlaces(this decimal value)
        {
            // Formats with the current culture, so the separator search below uses the same
            // culture's symbol.
            string str = Convert.ToString(value);
            int decimalSeparatorPosition = str.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            if (decimalSeparatorPosition == -1)
            {
                // Numbers without a separator return 0 before any trimming, so "100" keeps its
                // zeros and gives 0.
                return 0;
            }

            // For "1.2500", trimming gives "1.25". The separator is at index 1, so 4 - (1+1) = 2.
            str = str.TrimEnd('0');
            return (str.Length - (decimalSeparatorPosition + 1));
        }
    }
}
