using System.Globalization;

namespace CALVILIO.POS.Common
{
    /// <summary>
    /// The currency amounts are kept in: euros with two decimal digits. Amounts sent to devices
    /// and payment services travel in cents.
    /// </summary>
    public static class Currency
    {
        public const int DecimalDigits = 2;
        public const string Symbol = "€";

        public static string Separator => CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

        /// <summary>
        /// 12.34 gives 1234; digits beyond the currency's are rounded away.
        /// </summary>
        public static int ToCents(this decimal amount)
        {
            return (int)global::System.Math.Round(amount * 100m, 0, global::System.MidpointRounding.AwayFromZero);
        }

        public static decimal ToEuros(decimal cents)
        {
            return cents / 100m;
        }

        public static decimal ToEuros(this int cents) => cents / 100m;

        /// <summary>
        /// The amount with the currency's decimal digits and group separators, e.g. "1.234,50" in
        /// Spanish.
        /// </summary>
        public static string ToCurrencyNoSymbolString(this decimal amount)
        {
            return amount.ToString("N" + DecimalDigits, CultureInfo.CurrentCulture);
        }

        public static string ToCurrencyAndSymbolString(this decimal amount)
        {
            return ToCurrencyNoSymbolString(amount) + " " + Symbol;
        }
    }
}
