/*
 * Holds one sale format's reference prices next to new ones, for editing margins. The cost prices
 * are plain decimals starting at 0. The main, add-in and menu item prices are nullable and start
 * as null, so a missing price stays distinct from a price of 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ProductMarginForEditionDTO
    {
        public ProductMarginForEditionDTO()
        {
            SaleFormatId = 0;
            SaleFormatName = string.Empty;
            Family = string.Empty;
            CategorySummary = string.Empty;
            ReferenceCostPrice = 0.0M;
            NewCostPrice = 0.0M;
            NewMainPrice = null;
            NewAddinPrice = null;
            NewMenuItemPrice = null;
            ReferenceMainPrice = null;
            ReferenceAddinPrice = null;
            ReferenceMenuItemPrice = null;
        }

        public int SaleFormatId { get; set; }
        public string SaleFormatName { get; set; }
        public string Family { get; set; }
        public string CategorySummary { get; set; }
        public decimal ReferenceCostPrice { get; set; }
        public decimal? ReferenceMainPrice { get; set; }
        public decimal? ReferenceAddinPrice { get; set; }
        public decimal? ReferenceMenuItemPrice { get; set; }
        public decimal NewCostPrice { get; set; }
        public decimal? NewMainPrice { get; set; }
        public decimal? NewAddinPrice { get; set; }
        public decimal? NewMenuItemPrice { get; set; }
    }
}
