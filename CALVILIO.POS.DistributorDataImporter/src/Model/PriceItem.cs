
/*
 * Holds one price list's main, add-in and menu prices for a product, as built by
 * ProductRow.Prices, with one instance per distinct list name.
 */
namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class PriceItem
    {
        public string PriceListName { get; set; }
        public decimal? MainPrice { get; set; }
        public decimal? AddinPrice { get; set; }
        public bool IsMenuItemPriceDefined { get; set; }
        public decimal? MenuItemPrice { get; set; }
    }
}
