/*
 * Holds the web admin settings being edited: language, logo data, category tag lists per area, and
 * product list options.
 */
using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class WebAdminForEditionDTO
{
    /// <summary>
    /// Arrays start as Array.Empty, which reuses one cached empty array per element type instead of
    /// allocating a new one each time.
    /// </summary>
    public WebAdminForEditionDTO()
    {
        Id = 0;
        Language = new LanguageDTO();
        ExistingLanguages = Array.Empty<LanguageDTO>();
        // The logo is kept as string data and starts empty.
        LogoImageData = string.Empty;
        ExistingCategoryTags = Array.Empty<string>();
        ReportsCategoryTags = Array.Empty<string>();
        PredefinedNotesCategoryTags = Array.Empty<string>();
        InventoryCountsCategoryTags = Array.Empty<string>();
        MenusCategoryTags = Array.Empty<string>();
        RestockCategoryTags = Array.Empty<string>();
        PurchaseOrdersCategoryTags = Array.Empty<string>();
        StockTransfersCategoryTags = Array.Empty<string>();
        // Prices in the product list start turned on, and the product maximum starts at 0.
        IncludePricesInProductList = true;
        MaxProductsInProductList = 0;
    }

    public int Id { get; set; }
    public LanguageDTO Language { get; set; }
    public LanguageDTO[] ExistingLanguages { get; set; }
    public string LogoImageData { get; set; }
    public string[] ExistingCategoryTags { get; set; }
    public string[] MenusCategoryTags { get; set; }
    public string[] InventoryCountsCategoryTags { get; set; }
    public string[] PredefinedNotesCategoryTags { get; set; }
    public string[] ReportsCategoryTags { get; set; }
    public string[] RestockCategoryTags { get; set; }
    public string[] PurchaseOrdersCategoryTags { get; set; }
    public string[] StockTransfersCategoryTags { get; set; }
    public bool IncludePricesInProductList { get; set; }
    public int MaxProductsInProductList { get; set; }
}
