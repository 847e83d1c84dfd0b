namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Modos del precio de costo.
/// </summary>
public enum CostPriceMode
{
    /// <summary>
    /// El precio de costo depende del depósito.
    /// </summary>
    [LocalizableDescription("ENUM_COST_PRICE_MODE_BY_WAREHOUSE")]
    ByWarehouse = 0,

    /// <summary>
    /// El precio de costo es absoluto para cada producto.
    /// </summary>
    [LocalizableDescription("ENUM_COST_PRICE_MODE_GLOBAL")]
    Global = 1,
}
