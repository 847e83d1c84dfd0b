namespace CALVILIO.POS.Common.Warehouse;

using CALVILIO.POS.Common.Localization;

/// <summary>
/// Policy tipos de costo en las transferencias 
/// </summary>
public enum TransferCostPricePolicy
{
    /// <summary>
    /// Transferencia a Precio de Costo del origen.
    /// </summary>
    [LocalizableDescription("ENUM_TRANSFER_COST_PRICE_FROM_ORIGIN_POLICY")]
    OriginCostPrice,

    /// <summary>
    /// Transferencia a Promedio Pesado de Costo del destino
    /// </summary>
    [LocalizableDescription("ENUM_TRANSFER_COST_PRICE_AVG_COST_PRICE_POLICY")]
    WeightedAvgCostPrice = 2,
}
