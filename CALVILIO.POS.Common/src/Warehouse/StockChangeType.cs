namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Representa los tipos de cambios de stock.
/// </summary>
public enum StockChangeType
{
    /// <summary>
    /// Variación de stock.
    /// </summary>
    [LocalizableDescription("ENUM_STOCK_CHANGE_TYPE_VARIATION")]
    Variation = 0,

    /// <summary>
    /// Transferencia entre depósitos.
    /// </summary>
    [LocalizableDescription("ENUM_STOCK_CHANGE_TYPE_TRANSFER")]
    Transfer = 1,

    /// <summary>
    /// Cambio por pérdida.
    /// </summary>
    [LocalizableDescription("ENUM_STOCK_CHANGE_TYPE_LOSS")]
    Loss = 2,
}
