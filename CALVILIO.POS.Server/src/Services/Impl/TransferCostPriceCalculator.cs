/*
 * Computes, for a warehouse transfer, the cost price each transferred product gets in the
 * destination warehouse, with one result per distinct product. FromOrigin carries the origin
 * warehouse's cost over unchanged. FromWeightedAvgPrice blends that cost with the destination's
 * existing stock and cost. Both read cost prices and stock through the injected stock service, and
 * a product the service does not report counts as cost or stock 0.
 */
using System;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    ///     Implementación de ITransferCostPriceCalculator.
    /// </summary>
    public class TransferCostPriceCalculator : ITransferCostPriceCalculator
    {
        private readonly IStockService stockService;

        public TransferCostPriceCalculator(IStockService stockService)
        {
            this.stockService = stockService;
        }

        public CalculatedCostPriceDTO[] FromOrigin(StockChangeForEditionDTO stockChange)
        {
            Check.Require(stockChange.Type == CALVILIO.POS.Common.Warehouse.StockChangeType.Transfer, "Tiene que ser un traspaso para poder actualizar los precios");
            int[] productIds = GetProductIds(stockChange);
            // ToDictionary throws if the service returns the same product twice for one warehouse.
            var originCostPrices = stockService.GetProductCostPrices(stockChange.FromWarehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);
            var targetCostPrices = stockService.GetProductCostPrices(stockChange.ToWarehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);
            // Grouping by product turns several lines of one product into a single result.
            // NewCostPrice is the origin's cost and OldCostPrice is the destination's current
            // cost.
            return stockChange.Lines
                .GroupBy(x => x.Product.Id)
                .Select(group =>
                {
                    StockedProductDTO product = @group.First().Product;
                    return new CalculatedCostPriceDTO
                    {
                        NewCostPrice = originCostPrices.ContainsKey(product.Id) ? originCostPrices[product.Id] : 0,
                        OldCostPrice = targetCostPrices.ContainsKey(product.Id) ? targetCostPrices[product.Id] : 0,
                        ProductId = product.Id,
                        ProductName = @group.First().Product.Name
                    };
                }).ToArray();
        }

        public CalculatedCostPriceDTO[] FromWeightedAvgPrice(StockChangeForEditionDTO stockChange)
        {
            Check.Require(stockChange.Type == CALVILIO.POS.Common.Warehouse.StockChangeType.Transfer, "Tiene que ser un traspaso para poder actualizar los precios");
            // Only positive line quantities pass, so each product's summed quantity below is
            // positive.
            Check.Require(stockChange.Lines.All(x => x.Quantity > 0), "No se pueden traspasar cantidades negativas de un producto");
            int[] productIds = GetProductIds(stockChange);
            var originCostPrices = stockService.GetProductCostPrices(stockChange.FromWarehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);
            var targetCostPrices = stockService.GetProductCostPrices(stockChange.ToWarehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);
            // The service may return several stock rows for one product, and they are summed into
            // one figure per product.
            var targetStocks = stockService.GetCurrentStock(stockChange.ToWarehouse.Id, productIds)
                .GroupBy(x => x.ProductId)
                .ToDictionary(x => x.Key, x => x.Sum(s => s.Stock));

            return stockChange.Lines
                .GroupBy(x => x.Product.Id)
                .Select(group =>
                {
                    StockedProductDTO product = @group.First().Product;
                    decimal quantity = @group.Sum(x => x.Quantity);
                    decimal oldCostPrice = originCostPrices.ContainsKey(product.Id) ? originCostPrices[product.Id] : 0;
                    decimal newCostPrice = targetCostPrices.ContainsKey(product.Id) ? targetCostPrices[product.Id] : 0;
                    decimal currentStock = targetStocks.ContainsKey(product.Id) ? targetStocks[product.Id] : 0;

                    // Weighted average of incoming and existing units. Moving 10 units costing 5
                    // at the origin into a destination holding 30 units at 3 gives (10×5 + 30×3) /
                    // 40 = 3.5.
                    decimal newTotalStock = quantity + currentStock;
                    decimal newTotalCostPrice = (quantity * oldCostPrice) + (currentStock * newCostPrice);
                    // Returns 0 instead of dividing when total stock or total cost is not
                    // positive. This happens, for example, when negative destination stock cancels
                    // out the incoming quantity.
                    var result = newTotalStock <= 0 || newTotalCostPrice <= 0 ? 0 : newTotalCostPrice / newTotalStock;

                    // OldCostPrice reports the destination's current cost, as in FromOrigin.
                    return new CalculatedCostPriceDTO
                        {
                            NewCostPrice = result,
                            OldCostPrice = newCostPrice,
                            ProductId = product.Id,
                            ProductName = @group.First().Product.Name
                        };
                }).ToArray();
        }

        private static int[] GetProductIds(StockChangeForEditionDTO stockChange)
        {
            // Distinct ids keep each product once in the stock service queries.
            return stockChange.Lines.Select(x => x.Product.Id).Distinct().ToArray();
        }
    }
}
