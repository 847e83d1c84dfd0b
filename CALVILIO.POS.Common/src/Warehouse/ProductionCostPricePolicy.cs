namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Policy tipos de costo en las producciones 
/// </summary>
public enum ProductionCostPricePolicy
{
    /// <summary>
    /// Producción a precio de costo .
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCTION_COST_PRICE_PRODUCED_PRICE_POLICY")]
    ProductionCost,

    /// <summary>
    /// Producción a precio promedio pesado de compra.
    /// </summary>
    [LocalizableDescription("ENUM_PRODUCTION_COST_PRICE_WIEGHTED_AVG_PRICE_POLICY")]
    WeightedAvgCost,
}
