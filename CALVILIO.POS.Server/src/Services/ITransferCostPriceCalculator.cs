using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Calculates cost prices and sell prices when doing a stock change of type "Transfer"
/// </summary>
public interface ITransferCostPriceCalculator
{
    /// <summary>
    /// Calculates the cost price from the origin warehouse (used when doing a transfer together with <see cref="CALVILIO.POS.Common.Warehouse.StockChangeCostPriceCalculationType.FromOrigin"/>
    /// </summary>
    /// <remarks>
    /// The sell price is also calculated by applying profit to the calculated cost price
    /// </remarks>
    /// <param name="stockChange">The stock change that represents the transfer</param>
    /// <returns>The calculated cost prices and sell prices.</returns>
    CalculatedCostPriceDTO[] FromOrigin(StockChangeForEditionDTO stockChange);

    /// <summary>
    /// Calculates the cost price using the weighted average method (used when doing a transfer together with <see cref="CALVILIO.POS.Common.Warehouse.StockChangeCostPriceCalculationType.FromWeightedAveragePrice"/>)
    /// </summary>
    /// <remarks>
    /// The sell price is also calculated by applying profit to the calculated cost price
    /// </remarks>
    /// <param name="stockChange">The stock change that represents the transfer</param>
    /// <returns>The claculated cost price and sell prices.</returns>
    CalculatedCostPriceDTO[] FromWeightedAvgPrice(StockChangeForEditionDTO stockChange);
}
