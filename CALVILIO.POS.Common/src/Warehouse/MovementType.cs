namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Representa los tipos de movimientos.
/// </summary>
public enum MovementType
{
    /// <summary>
    /// Compra.
    /// </summary>
    [LocalizableDescription("ENUM_MOVEMENT_TYPE_PURCHASE")]
    Purchase,

    /// <summary>
    /// Venta.
    /// </summary>
    [LocalizableDescription("ENUM_MOVEMENT_TYPE_SALE")]
    Sale,

    /// <summary>
    /// Inventario.
    /// </summary>
    [LocalizableDescription("ENUM_MOVEMENT_TYPE_INVENTORY")]
    Inventory,

    /// <summary>
    /// Cambio de Stock
    /// </summary>
    [LocalizableDescription("ENUM_MOVEMENT_TYPE_STOCK_CHANGE")]
    StockChange,

    /// <summary>
    /// Produccion.
    /// </summary>
    [LocalizableDescription("ENUM_MOVEMENT_TYPE_PRODUCTION")]
    Production,
}
