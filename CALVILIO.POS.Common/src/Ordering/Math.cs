namespace CALVILIO.POS.Common.Ordering
{
    /// <summary>
    /// Decimal arithmetic for amounts: each result is rounded half away from zero to the given
    /// decimal places.
    /// </summary>
    public static class Math
    {
        public static decimal Round(this decimal value, int decimalPlaces)
        {
            return decimal.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
        }

        public static decimal Div(decimal dividend, decimal divisor, int decimalPlaces)
        {
            return Round(dividend / divisor, decimalPlaces);
        }

        /// <summary>
        /// The product of all the values, rounded once at the end.
        /// </summary>
        public static decimal Mult(decimal[] values, int decimalPlaces)
        {
            return Round(Mult(values), decimalPlaces);
        }

        public static decimal Mult(decimal value1, decimal value2, int decimalPlaces)
        {
            return Round(value1 * value2, decimalPlaces);
        }

        /// <summary>
        /// The product, not rounded.
        /// </summary>
        public static decimal Mult(params decimal[] values)
        {
            return values.Aggregate(decimal.One, (product, value) => product * value);
        }

        /// <summary>
        /// The margin over the sale amount, as a percentage: zero where nothing was sold.
        /// </summary>
        public static decimal Margin(decimal saleAmount, decimal costAmount)
        {
            return saleAmount == decimal.Zero ? decimal.Zero : Round((saleAmount - costAmount) * 100 / saleAmount, 2);
        }

        public static decimal Abs(decimal value) => global::System.Math.Abs(value);

        public static decimal Max(decimal value1, decimal value2) => global::System.Math.Max(value1, value2);

        public static decimal Min(decimal value1, decimal value2) => global::System.Math.Min(value1, value2);
    }
}
