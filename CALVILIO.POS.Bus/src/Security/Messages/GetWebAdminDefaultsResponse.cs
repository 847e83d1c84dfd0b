/*
 * Reply with web admin defaults: a language code, logo image data as a string, several lists of
 * category tags, and product list settings. Every string starts empty and every tag list starts as
 * an empty array, so a client can loop over them without null checks.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetWebAdminDefaultsResponse : AbstractMessage
    {
        public GetWebAdminDefaultsResponse()
        {
            LanguageCode = string.Empty;
            LogoImageData = string.Empty;
            // Array.Empty returns one shared zero-length array, so these lists share it until
            // replaced.
            RestocksCategoryTags = Array.Empty<string>();
            PredefinedNotesCategoryTags = Array.Empty<string>();
            MenusCategoryTags = Array.Empty<string>();
            ReportsCategoryTags = Array.Empty<string>();
            InventoryCountsCategoryTags = Array.Empty<string>();
            PurchaseOrderCategoryTags = Array.Empty<string>();
            StockTransfersCategoryTags = Array.Empty<string>();
            IncludePricesInProductList = false;
            // Zero on a new instance; no limit is enforced here.
            MaxProductsInProductList = 0;
        }

        public string LanguageCode { get; set; }

        public string LogoImageData { get; set; }

        public string[] RestocksCategoryTags { get; set; }
        public string[] PredefinedNotesCategoryTags { get; set; }
        public string[] MenusCategoryTags { get; set; }
        public string[] ReportsCategoryTags { get; set; }
        public string[] InventoryCountsCategoryTags { get; set; }
        public string[] PurchaseOrderCategoryTags { get; set; }
        public string[] StockTransfersCategoryTags { get; set; }

        public bool IncludePricesInProductList { get; set; }
        public int MaxProductsInProductList { get; set; }
    }
}
