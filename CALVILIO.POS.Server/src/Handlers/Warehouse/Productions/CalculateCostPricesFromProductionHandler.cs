/*
 * Turns a cost price calculation request for a production into a response by choosing one
 * calculator method from the request's policy. The injected calculator does the work, and the
 * handler only dispatches to it and wraps the result in a
 * CalculateCostPricesFromProductionResponse.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Productions
{
    /// <summary>
    /// Chooses the cost price calculation from the policy in the request.
    /// </summary>
    public class CalculateCostPricesFromProductionHandler : AutoCommitMessageHandler<CalculateCostPricesFromProductionRequest>
    {
        /// <summary>
        /// Shared by both policy branches; a request calls at most one of its methods.
        /// </summary>
        private readonly IProductionCostPriceCalculator productionCostPriceCalculator;

        public CalculateCostPricesFromProductionHandler(IProductionCostPriceCalculator productionCostPriceCalculator)
        {
            this.productionCostPriceCalculator = productionCostPriceCalculator;
        }

        protected override AbstractMessage Process(CalculateCostPricesFromProductionRequest request)
        {
            // Only ProductionCosts and WeightedAverage are handled. Any other policy value throws
            // an ArgumentException, so adding a policy means adding a case here.
            switch (request.Policy)
            {
                // ProductionCost policy: the cost prices come from FromProductionPrice, given the
                // whole production from the request.
                case ProductionCostPricePolicy.ProductionCost:
                    return new CalculateCostPricesFromProductionResponse()
                    {
                        CostPrices = productionCostPriceCalculator.FromProductionPrice(request.Production)
                    };

                // WeightedAvgCost policy: the same production goes to FromWeightedAvgPrice
                // instead, and the calculator method is the only difference between the two
                // branches.
                case ProductionCostPricePolicy.WeightedAvgCost:
                    return new CalculateCostPricesFromProductionResponse()
                    {
                        CostPrices = productionCostPriceCalculator.FromWeightedAvgPrice(request.Production)
                    };

                default:
                    throw new System.ArgumentException("El cálculo del precio de coste de la producción para el tipo '{0}' no existe".F(request.Policy));
            }
        }
    }
}
