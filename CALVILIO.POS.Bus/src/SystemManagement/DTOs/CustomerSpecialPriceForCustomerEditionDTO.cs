/*
 * Holds one sale format's special prices for a customer together with the product and family
 * names. The three prices Main, Addin and MenuItem are nullable decimals that start null, so each
 * can stay unset independently of the others.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [Serializable]
    public class CustomerSpecialPriceForCustomerEditionDTO
    {
        public CustomerSpecialPriceForCustomerEditionDTO() 
        {
            SaleFormatId = 0;
            ProductName = string.Empty;
            FamilyName = string.Empty;
            Main = null;
            Addin = null;
            MenuItem = null;
        }

        public int SaleFormatId { get; set; }
        public string ProductName { get; set; }
        public string FamilyName { get; set; }
        public decimal? Main { get; set; }
        public decimal? Addin { get; set; }
        public decimal? MenuItem { get; set; }
    }
}
