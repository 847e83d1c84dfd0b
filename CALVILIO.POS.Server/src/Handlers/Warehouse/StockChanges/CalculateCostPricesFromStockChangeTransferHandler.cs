/*
 * Computes cost prices for a stock-change transfer using the policy named in the request: the
 * origin cost price or the weighted average cost price, each obtained from the injected
 * calculator. Both branches reply with CalculateCostPricesFromIncomingDeliveryNoteResponse. Any
 * other policy value throws ArgumentException.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class CalculateCostPricesFromStockChangeTransferHandler : AutoCommitMessageHandler<CalculateCostPricesFromStockChangeTransferRequest>
{
    private readonly ITransferCostPriceCalculator calculator;

    public CalculateCostPricesFromStockChangeTransferHandler(ITransferCostPriceCalculator calculator)
    {
        this.calculator = calculator;
    }

    protected override AbstractMessage Process(CalculateCostPricesFromStockChangeTransferRequest request)
    {
        // Only these two policy values are handled, so a new value falls to the default branch and
        // throws until a case is added here.
        switch (request.Policy)
        {
            case TransferCostPricePolicy.OriginCostPrice:
                return new CalculateCostPricesFromIncomingDeliveryNoteResponse
                {
                    CostPrices = calculator.FromOrigin(request.StockChange)
                };

            case TransferCostPricePolicy.WeightedAvgCostPrice:
                return new CalculateCostPricesFromIncomingDeliveryNoteResponse
                {
                    CostPrices = calculator.FromWeightedAvgPrice(request.StockChange)
                };

            default:
                throw new ArgumentException($"El cálculo del precio de coste para el tipo '{request.Policy}' no existe");
        }
    }
}
