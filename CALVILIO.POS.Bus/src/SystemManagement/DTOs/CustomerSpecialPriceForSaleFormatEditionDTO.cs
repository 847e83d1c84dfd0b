/*
 * Holds one customer's special prices for a sale format, keyed by CustomerId instead of
 * SaleFormatId. Main, MenuItem and Addin are nullable and start null, so an unset price stays
 * distinct from a price of zero.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerSpecialPriceForSaleFormatEditionDTO
    {
        public CustomerSpecialPriceForSaleFormatEditionDTO()
        {
            CustomerId = 0;
            CustomerName = string.Empty;
            Main = null;
            MenuItem = null;
            Addin = null;
        }

        public int CustomerId { get; set; }
        public string CustomerName { get; set; }
        public decimal? Main { get; set; }
        public decimal? MenuItem { get; set; }
        public decimal? Addin { get; set; }
    }
}
