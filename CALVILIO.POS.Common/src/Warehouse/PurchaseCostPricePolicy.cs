namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Policy tipos de costo en las compras 
/// </summary>
public enum PurchaseCostPricePolicy
{
    /// <summary>
    /// Compra a precio de compra .
    /// </summary>
    [LocalizableDescription("ENUM_PURCHASE_COST_PRICE_INCOMING_PRICE_POLICY")]
    PurchasePrice,

    /// <summary>
    /// Compra a precio promedio pesado de compra.
    /// </summary>
    [LocalizableDescription("ENUM_PURCHASE_COST_PRICE_WEIGHTED_AVG_PRICE_POLICY")]
    WeightedAvgPrice,

    /// <summary>
    /// Compra a precio de la última compra en los últimos 30 días.
    /// </summary>
    [LocalizableDescription("ENUM_PURCHASE_COST_PRICE_WEIGHTED_AVG_PRICE_30_DAYS_POLICY")]
    PurchasePrice30Days,

    /// <summary>
    /// Compra a precio de la última compra en los últimos 90 días.
    /// </summary>
    [LocalizableDescription("ENUM_PURCHASE_COST_PRICE_WEIGHTED_AVG_PRICE_90_DAYS_POLICY")]
    PurchasePrice90Days,
}
