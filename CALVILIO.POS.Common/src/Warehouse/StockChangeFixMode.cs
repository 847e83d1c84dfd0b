namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Representa el modo de corrección de movimientos de cambios de stock.
/// </summary>
public enum StockChangeFixMode
{
    /// <summary>
    /// Actualizar cantidades de mercadería en depósitos destino y origen.
    /// </summary>
    [LocalizableDescription("ENUM_STOCK_CHANGE_FIX_MODE_UPDATE_QUANTITIES")]
    UpdateQuantities,

    /// <summary>
    /// Actualizar la cantidad de mercadería en el depósito destino y crear la pérdida correspondiente en el depósito origen.
    /// </summary>
    [LocalizableDescription("ENUM_STOCK_CHANGE_FIX_MODE_CREATE_LOSS")]
    CreateLoss,
}
