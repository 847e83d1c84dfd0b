/*
 * Product lookups returning DTOs, grouped by use: purchasing, data sheets, stock control and
 * inventory counts, recipe and product lists, sale formats, margins, production, ingredients,
 * single-entity lookups, lots, price updates and product groups. Lookups take free text, ids, a
 * family or category, a barcode or a warehouse id; Maybe<int> marks an optional supplier.
 */
using System;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain;

namespace CALVILIO.POS.Server.Services;

public interface IProductLoader
{
	/// <summary>
	/// supplierId is optional here; SearchForPurchase also adds filterBySupplier as a separate
	/// flag.
	/// </summary>
	ProductDetailsForPurchaseSearchDTO[] SearchDetailsForPurchase(string text, Maybe<int> supplierId);
	ProductDetailsForPurchaseDTO FindDetailsForPurchase(int productId);
	/// <summary>
	/// Takes family and category id arrays, a warehouse and a ProductExportFormat;
	/// FindForStockControlToExport has the same shape.
	/// </summary>
	ProductToExportDTO[] FindToExportPurchase(int[] familyIds, int[] categoryIds, int warehouseId, ProductExportFormat format);
	
    /// <summary>
    /// Overload of FindDetailsForPurchase that takes many product ids and returns an array.
    /// </summary>
    ProductDetailsForPurchaseDTO[] FindDetailsForPurchase(int[] productIds);

	ProductForPurchaseSearchDTO[] SearchForPurchase(string text, Maybe<int> supplierId, bool filterBySupplier);
	ProductForPurchaseDTO[] FindForPurchaseByCategoryId(int categoryId);
	ProductForPurchaseDTO[] FindForPurchaseBySupplierId(int supplierId);

	ProductInListDTO[] FindForDataSheetByText(string text, int maxProducts);
	/// <summary>
	/// The only data-sheet call that also takes a user id.
	/// </summary>
	ProductForDataSheetDTO GetDataSheet(int productId, int userId);
	RelatedAddinDTO[] FindRelatedAddins(int productId);
	RelatedMenuDTO[] FindRelatedMenus(int productId);

	/// <summary>
	/// Stock control searches take ignoreRecipeAuto, while FindDetailsForStockControl has
	/// excludeRecipeAuto, which defaults to false.
	/// </summary>
	ProductDetailsForStockControlSearchDTO[] SearchDetailsForStockControl(string text, bool ignoreRecipeAuto);
	ProductDetailsForStockControlDTO[] FindDetailsForStockControl(int warehouseId, int[] productIds, bool excludeRecipeAuto = false);
	ProductToExportDTO[] FindForStockControlToExport(int[] familyIds, int[] categoryIds, int warehouseId, ProductExportFormat format);
	ProductForStockControlSearchDTO[] SearchForStockControl(string text, bool ignoreRecipeAuto);
	ProductForStockControlSearchDTO[] SearchForStockControlByCategoryId(int categoryId, bool ignoreRecipeAuto);
	/// <summary>
	/// Inventory count lookups are scoped to one warehouse and return arrays, even for one product
	/// id or barcode.
	/// </summary>
	ProductForInventoryCountDTO[] FindForInventoryCountById(int warehouseId, int productId);
	ProductForInventoryCountDTO[] FindForInventoryCountByCategoryId(int warehouseId, int categoryId);
	ProductForInventoryCountDTO[] FindForInventoryCountByBarcode(int warehouseId, string barcode);

	/// <summary>
	/// includePrices recurs across the product and menu list queries. maxProducts defaults to null
	/// on the FindAll pair, but is required on the text searches.
	/// </summary>
	ProductInListDTO[] FindAllRecipes(bool includePrices);

	ProductInListDTO[] FindProductsByIds(int[] ids, bool includePrices);

	ProductInListDTO[] FindAllProducts(bool includePrices, int? maxProducts = null);
	MenuInListDTO[] FindAllMenus(bool includePrices, int? maxProducts = null);

	ProductInListDTO[] FindProductsByText(string text, bool includePrices, int maxProducts);
	MenuInListDTO[] FindMenusByText(string text, bool includePrices, int maxProducts);

	SaleFormatInListDTO FindSaleFormatByName(string name);
	SaleFormatInListDTO[] FindSaleFormatsSaleableAsMainOrAddinByIds(int[] ids);
	/// <summary>
	/// includeMenus and includeSizeAndColor both default to true.
	/// </summary>
	SaleFormatInListDTO[] FindSaleFormatsByText(string text, bool includeMenus = true, bool includeSizeAndColor = true);


	ProductMarginForEditionDTO[] GetProductMarginsByPriceList(int priceListId, int[] familyIds, int[] categoryIds);
	
	/// <summary>
	/// Production lookups: a single product by barcode or id, or a text search, each within one
	/// warehouse.
	/// </summary>
	ProductDetailsForProductionDTO FindDetailsForProductionByBarcode(int warehouseId, string barcode);
	ProductDetailsForProductionDTO FindDetailsForProductionById(int warehouseId, int productId);
	ProductDetailsForProductionDTO[] SearchDetailsForStockProduction(int warehouseId, string text);

	IngredientSearchResultDTO[] FindIngredientsByText(string filter);
	IngredientForRecipeDTO[] FindIngredientsById(int[] productIds);
	
	/// <summary>
	/// Single-entity lookups by name, price look-up code or barcode, each returning a NamedEntity.
	/// </summary>
	NamedEntity FindByName(string name);
	NamedEntity FindByPriceLookUpCode(string code);
	NamedEntity FindByBarcode(string barcode);

	RecentSaleDTO[] FindRecentSalesByCustomer(int customerId);
	ProductWithBarcodeDTO[] FindByBarcodes(string[] barcodes);

	ProductDetailsForTraceabilityDTO[] FindDetailsForLotsByText(string filter);
	ProductDetailsForTraceabilityDTO FindDetailsForLotsById(int id);

	/// <summary>
	/// Returns the updated product prices of one price list, starting from the given DateTime.
	/// </summary>
	UpdatedProductPriceDTO[] FindUpdatedProductPricesFrom(DateTime from, int priceListId);

    ProductInListDTO[] FindParentFromStockProduct(int stockProductId, bool includePrices);

	NamedEntity[] FindParentsByIngredient(int ingredient);

	ProductInListDTO[] FindOwnersByAddinProduct(int addinId, bool includePrices);
	CategoryInProductDTO[] FindCategories();
	SaleFormatInListDTO[] FindExistingAddins(string text);
	AlternativeStockProductDTO[] FindAlternativeStockProducts(string text);
	SupplierInProductDTO[] FindExistingSuppliers();

	SaleFormatInListDTO[] FindSaleFormatByIds(int[] ids);

	SaleFormatInGroupDTO[] FindSaleFormatsInGroupByText(string text);
	ProductInGroupDTO[] FindInGroupByText(string text);
	ProductInGroupDTO[] FindInGroupByFamilyName(string name);
	ProductInGroupDTO[] FindInGroupByCategoryName(string name);
}
