/*
 * Computes new cost prices for products made in a production from the cost of the ingredient lines
 * that hang under each produced line. Produced lines are top-level lines (no ParentIndex) with a
 * positive production quantity, grouped by product. An ingredient line points to its produced line
 * by that line's position in production.Lines. FromProductionPrice divides ingredient cost by the
 * produced stock quantity, while FromWeightedAvgPrice blends that cost with existing stock valued
 * at the current cost price, with both reading prices for the production's warehouse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class ProductionCostPriceCalculator : IProductionCostPriceCalculator
    {
        /// <summary>
        /// Supplies cost prices, current stock and stock-product mappings. Only
        /// FromWeightedAvgPrice uses the last two.
        /// </summary>
        private readonly IStockService stockService;

        public ProductionCostPriceCalculator(IStockService stockService)
        {
            this.stockService = stockService;
        }

        public CalculatedCostPriceDTO[] FromProductionPrice(ProductionForEditionDTO production)
        {
            // Includes both produced and ingredient products, so every line's product can be
            // looked up in costPrices. ToDictionary throws if the service returns a product id
            // twice.
            var productIds = production.Lines.Select(x => x.Product.Id).Distinct().ToArray();

            var costPrices = stockService
                .GetProductCostPrices(production.Warehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);

            return GetProducedLinesToCalculateCostPrices(production)
                .Select(producedLines =>
                {
                    // Holds by construction, because each group comes from grouping by product id.
                    Check.Ensure(producedLines.GroupBy(x => x.Product.Id).Count() == 1,
                        "Todas las líneas deben ser del mismo producto aunque tengan distinta unidad de fabricación");
                    var options = new
                    {
                        LineWithProduct = producedLines.First(),
                        ProducedInStockUnit = GetProducedQuantityInStockUnit(producedLines)
                    };
                    // Example: ingredients totalling 10.00 for 4 produced stock units give 2.5,
                    // rounded to 5 decimals. A zero stock-unit total throws DivideByZeroException
                    // for decimals.
                    var newCostPrice = (GetProducedCostPrice(production, producedLines, costPrices) / options.ProducedInStockUnit)
                        .Round(5);

                    // OldCostPrice is the price read before this calculation. IsStockProduct is
                    // set to false for every result.
                    return new CalculatedCostPriceDTO
                    {
                        OldCostPrice = costPrices[options.LineWithProduct.Product.Id],
                        NewCostPrice = newCostPrice,
                        IsStockProduct = false,
                        ProductId = options.LineWithProduct.Product.Id,
                        ProductName = options.LineWithProduct.Product.Name
                    };
                })
                .ToArray();
        }

        public CalculatedCostPriceDTO[] FromWeightedAvgPrice(ProductionForEditionDTO production)
        {
            var productIds = production.Lines.Select(x => x.Product.Id).Distinct().ToArray();
            // Maps the line products to the stock products that hold their stock, so stock can be
            // read under the stock product's id.
            var stockProducts = GetStockProductsFrom(productIds);

            var costPrices = stockService
                .GetProductCostPrices(production.Warehouse.Id, productIds)
                .ToDictionary(x => x.ProductId, x => x.CostPrice);

            // Stock is read for the given product ids and for the stock product ids they map to,
            // since GetStock may look up a stock product id outside the production lines.
            var stocks = stockService.GetCurrentStock(production.Warehouse.Id,
                    productIds.Union(stockProducts.Select(x => x.Id)).ToArray())
                .ToArray();

            return GetProducedLinesToCalculateCostPrices(production)
                .Select(producedLines =>
                {
                    Check.Ensure(producedLines.GroupBy(x => x.Product.Id).Count() == 1,
                        "Todas las líneas deben ser del mismo producto aunque tengan distinta unidad de fabricación");
                    var options = new
                    {
                        LineWithProduct = producedLines.First(),
                        ProducedInStockUnit = GetProducedQuantityInStockUnit(producedLines)
                    };
                    var costPriceToBeAdded = GetProducedCostPrice(production, producedLines, costPrices);

                    // Negative stock is clamped to zero, so it never lowers the weight of the
                    // produced quantity.
                    var stock = System.Math.Max(GetStock(stocks, stockProducts, options.LineWithProduct.Product.Id), 0);
                    // Uses the produced product's own cost price, even when its stock was read
                    // under a stock product id.
                    var existingCostPriceToBeAdded = (costPrices[options.LineWithProduct.Product.Id]) * stock;

                    // Example: existing stock 6 at 3.00 is worth 18, and produced cost 10 for 4
                    // units gives (10 + 18) / (4 + 6) = 2.8.
                    var costPriceToBeDivided = costPriceToBeAdded + existingCostPriceToBeAdded;
                    var quantityToDivide = options.ProducedInStockUnit + stock;
                    var newCostPrice = (costPriceToBeDivided / quantityToDivide).Round(5);

                    return new CalculatedCostPriceDTO
                    {
                        OldCostPrice = costPrices[options.LineWithProduct.Product.Id],
                        NewCostPrice = newCostPrice,
                        IsStockProduct = false,
                        ProductId = options.LineWithProduct.Product.Id,
                        ProductName = options.LineWithProduct.Product.Name
                    };
                })
                .ToArray();
        }

        /// <summary>
        /// A product produced on several lines with different production units yields one group.
        /// Lines with zero or negative production quantity are excluded.
        /// </summary>
        private static IEnumerable<ProductionLineForEditionDTO[]> GetProducedLinesToCalculateCostPrices(
            ProductionForEditionDTO production)
        {
            return production.Lines
                .Where(x => (!x.ParentIndex.HasValue && (x.QuantityInProductionUnit > 0)))
                .GroupBy(x => x.Product.Id)
                .Select(x => x.ToArray())
                .ToArray();
        }

        /// <summary>
        /// Sums the cost of the ingredients under every line in the group, so the total covers all
        /// lines of that product.
        /// </summary>
        private static decimal GetProducedCostPrice(ProductionForEditionDTO production,
            ProductionLineForEditionDTO[] producedLines,
            IReadOnlyDictionary<int, decimal> costPrices)
        {
            Check.Require(producedLines.All(x => !x.ParentIndex.HasValue),
                "Debe ser una línea de produccion");
            Check.Require(producedLines.GroupBy(x => x.Product.Id).Count() == 1,
                "Todas las líneas deben ser del mismo producto aunque tengan distinta unidad de fabricación");
            return producedLines.Sum(producedLine =>
            {
                //Obtengo las lineas de ingredientes que colgan de esta
                var ingredients = production.Lines.Where(x => x.ParentIndex == Array.IndexOf(production.Lines, producedLine)).ToArray();
                // A produced line with no ingredients contributes zero.
                return ingredients.Sum(ingredient => GetIngredientTotalCostPrice(ingredient, costPrices));
            });
        }

        /// <summary>
        /// Abs makes the stored sign of the ingredient quantity irrelevant, so the cost is always
        /// added positively. The lookup throws if the ingredient's product has no cost price.
        /// </summary>
        private static decimal GetIngredientTotalCostPrice(ProductionLineForEditionDTO ingredient, IReadOnlyDictionary<int, decimal> costPrices)
        {
            Check.Require(ingredient.ParentIndex.HasValue,
                "Esta función sólo permite calcular el precio de coste para líneas de ingredientes");
            return System.Math.Abs(ingredient.QuantityInStockUnit) * costPrices[ingredient.Product.Id];
        }

        private static decimal GetProducedQuantityInStockUnit(ProductionLineForEditionDTO[] producedLines)
        {
            Check.Require(producedLines.All(x => !x.ParentIndex.HasValue),
                "Debe ser una línea de produccion");
            Check.Require(producedLines.GroupBy(x => x.Product.Id).Count() == 1,
                "Todas las líneas deben ser del mismo producto aunque tengan distinta unidad de fabricación");
            // Adds stock-unit quantities across the group's lines, for example 24 and 5 give 29.
            return producedLines.Sum(x => x.QuantityInStockUnit);
        }

        /// <summary>
        /// Picks the stock product that lists productId among its parents or has that id. If none
        /// matches, it uses productId itself, and it sums all current stock rows for the chosen id.
        /// SingleOrDefault throws when more than one stock product matches.
        /// </summary>
        private static decimal GetStock(IEnumerable<CurrentStockDTO> currentStocks, StockProduct[] stockProducts,
            int productId)
        {
            var stockProduct = stockProducts.SingleOrDefault(x => x.ParentIds.Contains(productId) || x.Id == productId);
            var candidateProductId = stockProduct?.Id ?? productId;
            return currentStocks.Where(x => x.ProductId == candidateProductId).Sum(x => x.Stock);
        }

        /// <summary>
        /// One stock product together with the distinct product ids whose stock it holds.
        /// </summary>
        private class StockProduct
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int[] ParentIds { get; set; }
        }

        /// <summary>
        /// Groups the service rows by stock product id and name, collecting the product ids that
        /// map to each. Rows with the same id but different names become separate entries.
        /// </summary>
        private StockProduct[] GetStockProductsFrom(int[] productIds)
        {
            return stockService.GetStockProducts(productIds)
                .GroupBy(x => new { x.StockProductId, x.StockProductName })
                .Select(group => new StockProduct
                {
                    Id = group.Key.StockProductId,
                    Name = group.Key.StockProductName,
                    ParentIds = group.Select(x => x.ProductId).Distinct().ToArray()
                })
                .ToArray();
        }
    }
}
