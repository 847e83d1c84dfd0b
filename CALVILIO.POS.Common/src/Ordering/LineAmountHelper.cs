/*
 * Computes an order line's amount and expresses its cash discount as a share of the amount before
 * that discount.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Common.Ordering
{
    public class LineAmountHelper
    {
        public decimal GetTotalAmount(decimal quantity, decimal unitPrice, decimal discountRate, decimal cashDiscount,  int decimalPlaces)
        {
            // Example: quantity 2, price 10 and rate 0.1 give factors 2, 10 and 0.9, whose product
            // is 18; a cash discount of 1 leaves 17. decimalPlaces goes only to Math.Mult, so
            // cashDiscount is subtracted afterwards as given.
            return Math.Mult(new decimal[] { quantity, unitPrice, (decimal.One - discountRate) }, decimalPlaces) - cashDiscount;
        }

        public decimal GetCashDiscountRate(decimal quantity, decimal unitPrice, decimal discountRate, decimal cashDiscount, int decimalPlaces)
        {
            decimal totalAmount = this.GetTotalAmount(quantity, unitPrice, discountRate, cashDiscount, decimalPlaces);

            // Adding cashDiscount back recovers the product. When that is zero, for example at
            // quantity 0, the method returns 0 instead of dividing by zero; in the example above
            // the rate is 1 / 18, about 0.0556.
            if ((totalAmount + cashDiscount) == decimal.Zero)
            {
                return decimal.Zero;
            }

            return cashDiscount / (totalAmount + cashDiscount);
        }
    }
}
