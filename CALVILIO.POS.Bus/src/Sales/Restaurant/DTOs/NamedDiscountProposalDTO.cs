/*
 * A proposed discount given as a name, a cash amount and a description. The amount starts at
 * decimal.Zero and both texts start empty.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class NamedDiscountProposalDTO
    {
        public NamedDiscountProposalDTO()
        {
            DiscountName = string.Empty;
            CashDiscount = decimal.Zero;
            DiscountDescription = string.Empty;
        }

        public string DiscountName { get; set; }

        public decimal CashDiscount { get; set; }

        public string DiscountDescription { get; set; }
    }
}
