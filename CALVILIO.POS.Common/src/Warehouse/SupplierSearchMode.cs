namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Modos de búsqueda de proveedor.
/// </summary>
public enum SupplierSearchMode
{
    /// <summary>
    /// Buscar por proveedor por defecto.
    /// </summary>
    [LocalizableDescription("ENUM_SUPPLIER_SEARCH_DEFAULT_MODE")]
    Default,

    /// <summary>
    /// Buscar por mejor condición de compra.
    /// </summary>
    [LocalizableDescription("ENUM_SUPPLIER_SEARCH_BEST_PURCHASE_CONDITION_MODE")]
    BestPurchaseCondition,

    /// <summary>
    /// Buscar por mejor último precio de compra.
    /// </summary>
    [LocalizableDescription("ENUM_SUPPLIER_SEARCH_BEST_LAST_PURCHASE_PRICE_MODE")]
    BestLastPurchasePrice,
}
