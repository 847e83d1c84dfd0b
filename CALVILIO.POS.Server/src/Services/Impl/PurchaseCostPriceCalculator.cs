/*
 * Works out proposed new cost prices for the products received on an incoming delivery note, using
 * one of three policies chosen by CalculateCostPrices. Each policy collects the products that have
 * a positive quantity on the note. It then asks the stock service which stock products those
 * products feed, and evaluates every purchased product and every such stock product. A stock
 * product's purchase totals pool the note lines of all products that map to it. Current cost
 * prices, stock and past purchase totals come from IStockService. Results are rounded to 5
 * decimals with the ordering Math helper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Server.Services;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Stateless apart from the injected stock service, so one instance can serve any number of
    /// notes.
    /// </summary>
    public class PurchaseCostPriceCalculator : IPurchaseCostPriceCalculator
    {
        private readonly IStockService stockService;

        public PurchaseCostPriceCalculator(IStockService stockService)
        {
            this.stockService = stockService;
        }

        /// <summary>
        /// Purchase-price policy: the new cost is the note's own amount divided by the quantity in
        /// base units. For example, 10 boxes with a factor of 12 for 60.00 give 60 / 120 = 0.5. It
        /// is 0 when nothing was received.
        /// </summary>
        private CalculatedCostPriceDTO[] FromPurchasePrice(IncomingDeliveryNoteForEditionDTO note)
        {
            // Only lines with a quantity above zero count, matching the filter in
            // GetPurchasedTotal. Because of this, every id here has at least one line to read a
            // name from.
            int[] purchasedProductIds = GetPurchasedProductIds(note);
            var stockProducts = GetStockProductsFrom(purchasedProductIds);
            // Stock product ids are appended to the purchased ids, so each stock product gets its
            // own result row next to the products that feed it.
            int[] productIds = purchasedProductIds
                .Concat(stockProducts.Select(x => x.Id).ToArray())
                .ToArray();
            // GetCostPrice later requires exactly one cost price entry per id in this warehouse.
            var costPrices = stockService.GetProductCostPrices(note.Warehouse.Id, productIds).ToArray();
            return productIds
                .Select(productId =>
                        {
                            var purchase = GetPurchasedTotal(note, productId, stockProducts);
                            decimal oldCostPrice = GetCostPrice(costPrices, productId);
                            return new CalculatedCostPriceDTO
                                   {
                                       ProductId = purchase.ProductId,
                                       ProductName = purchase.ProductName,
                                       OldCostPrice = oldCostPrice,
                                       NewCostPrice = purchase.Quantity > 0 ? Math.Round(purchase.Amount / purchase.Quantity, 5) : 0.0m,
                                       IsStockProduct = stockProducts.Any(x => x.Id == productId)
                                   };
                        })
                .ToArray();
        }

        /// <summary>
        /// Turns the flat product-to-stock-product rows from the stock service into one
        /// StockProduct per stock product. ParentIds holds the distinct purchased product ids that
        /// map to it.
        /// </summary>
        private StockProduct[] GetStockProductsFrom(int[] productIds)
        {
            var stockProducts = stockService.GetStockProducts(productIds);
            return stockProducts
                .GroupBy(x => new { StockProductId = x.StockProductId, StockProductName = x.StockProductName })
                .Select(group => new StockProduct
                                 {
                                     Id = group.Key.StockProductId,
                                     Name = group.Key.StockProductName,
                                     ParentIds = group.Select(x => x.ProductId).Distinct().ToArray()
                                 })
                .ToArray();
        }

        /// <summary>
        /// Weighted-average policy: blends the current stock valued at the old cost with the new
        /// purchase. For example, an old stock of 40 at 1.00 plus 120 units bought for 60.00 gives
        /// (40 + 60) / 160 = 0.625.
        /// </summary>
        private CalculatedCostPriceDTO[] FromWeightedAvgPrice(IncomingDeliveryNoteForEditionDTO note)
        {
            int[] purchasedProductIds = GetPurchasedProductIds(note);
            var stockProducts = GetStockProductsFrom(purchasedProductIds);
            int[] productIds = purchasedProductIds.Concat(stockProducts.Select(x => x.Id)).ToArray();
            var costPrices = stockService.GetProductCostPrices(note.Warehouse.Id, productIds).ToArray();
            // Stock is fetched for the same ids. GetStock resolves a purchased product to its
            // stock product's stock when one exists.
            var stocks = stockService.GetCurrentStock(note.Warehouse.Id, productIds).ToArray();
            return productIds
                    .Select(productId =>
                            {
                                var purchase = GetPurchasedTotal(note, productId, stockProducts);
                                decimal oldCostPrice = GetCostPrice(costPrices, productId);
                                // Negative stock is treated as zero, so a shortfall never lowers
                                // the value of the purchase. System.Math is spelled out because
                                // Math is aliased to the ordering helper in this file.
                                decimal oldStock = System.Math.Max(GetStock(stocks, stockProducts, productId), 0.0m);
                                // The old cost price is looked up by the row's own id, while the
                                // stock may belong to the stock product it maps to.
                                decimal totalAmount = oldStock * oldCostPrice;
                                return new CalculatedCostPriceDTO
                                       {
                                           ProductId = purchase.ProductId,
                                           ProductName = purchase.ProductName,
                                           OldCostPrice = oldCostPrice,
                                           NewCostPrice = purchase.Quantity + oldStock > 0
                                                              ? Math.Round((totalAmount + purchase.Amount) / (purchase.Quantity + oldStock), 5)
                                                              : 0.0m,
                                           IsStockProduct = stockProducts.Any(x => x.Id == productId)
                                       };
                            })
                    .ToArray();
        }
        
        /// <summary>
        /// Average-purchase policy: adds the note's totals to the purchase totals the stock service
        /// reports for the given number of days up to the note date, then divides amount by
        /// quantity.
        /// </summary>
        private CalculatedCostPriceDTO[] FromAvgPurchasePrice(IncomingDeliveryNoteForEditionDTO note, int days)
        {
            var fromDate = note.Date.AddDays(-days);
            var toDate = note.Date;
            int[] purchasedProductIds = GetPurchasedProductIds(note);
            var stockProducts = GetStockProductsFrom(purchasedProductIds);
            int[] productIds = purchasedProductIds.Concat(stockProducts.Select(x => x.Id)).ToArray();
            // The note's id and warehouse are passed along with the date window. The results are
            // summed per row by GetAvgPurchaseInfo.
            var purchaseInfos = stockService.GetAvgPurchasePriceInfo(productIds, fromDate, toDate, note.Id, note.Warehouse.Id);
            var costPrices = stockService.GetProductCostPrices(note.Warehouse.Id, productIds).ToArray();
            return productIds
                .Select(productId =>
                        {
                            var purchaseInfo = GetAvgPurchaseInfo(purchaseInfos, stockProducts, productId);
                            var purchase = GetPurchasedTotal(note, productId, stockProducts);
                            decimal oldCostPrice = GetCostPrice(costPrices, productId);
                            return new CalculatedCostPriceDTO
                                   {
                                       ProductId = purchase.ProductId,
                                       ProductName = purchase.ProductName,
                                       OldCostPrice = oldCostPrice,
                                       NewCostPrice = Math.Round((purchase.Amount + purchaseInfo.TotalAmount) / (purchase.Quantity + purchaseInfo.TotalQuantity), 5),
                                       IsStockProduct = stockProducts.Any(x => x.Id == productId)
                                   };
                        })
                .ToArray();
        }
        
        /// <summary>
        /// Entry point that picks the strategy. The 30-day and 90-day policies differ only in the
        /// window passed to FromAvgPurchasePrice.
        /// </summary>
        public CalculatedCostPriceDTO[] CalculateCostPrices(PurchaseCostPricePolicy policy, IncomingDeliveryNoteForEditionDTO note)
        {
            switch (policy)
            {
                case PurchaseCostPricePolicy.PurchasePrice:
                    return FromPurchasePrice(note);
                case PurchaseCostPricePolicy.WeightedAvgPrice:
                    return FromWeightedAvgPrice(note);
                case PurchaseCostPricePolicy.PurchasePrice30Days:
                    return FromAvgPurchasePrice(note, 30);
                case PurchaseCostPricePolicy.PurchasePrice90Days:
                    return FromAvgPurchasePrice(note, 90);
                default:
                    // Any policy value not listed here is rejected with an ArgumentException
                    // naming the value.
                    throw new ArgumentException("El cálculo del precio de coste para el tipo '{0}' no existe".F(policy));
            }
        }

        /// <summary>
        /// For a stock product, sums the reported totals of all its parent products. For any other
        /// id, sums only that product's entries. It yields zero totals when nothing matches.
        /// </summary>
        private static AvgPurchasePriceInfoDTO GetAvgPurchaseInfo(IEnumerable<AvgPurchasePriceInfoDTO> purchaseInfos, StockProduct[] stockProducts, int productId)
        {
            var stockProduct = stockProducts.SingleOrDefault(x => x.Id == productId);
            var candidateProductIds = stockProduct?.ParentIds ?? productId.AsArray();
            var infos = purchaseInfos.Where(x => candidateProductIds.Contains(x.ProductId));
            return new AvgPurchasePriceInfoDTO
                   {
                       ProductId = stockProduct?.Id ?? productId,
                       TotalAmount = infos.Sum(x => x.TotalAmount),
                       TotalQuantity = infos.Sum(x => x.TotalQuantity)
                   };
        }
        
        /// <summary>
        /// Finds the stock product that either is this id or lists it as a parent, and sums current
        /// stock under that id. SingleOrDefault throws if more than one stock product matches.
        /// </summary>
        private static decimal GetStock(IEnumerable<CurrentStockDTO> currentStocks, StockProduct[] stockProducts, int productId)
        {
            var stockProduct = stockProducts.SingleOrDefault(x => x.ParentIds.Contains(productId) || x.Id == productId);
            int candidateProductId = stockProduct?.Id ?? productId;
            return currentStocks
                        .Where(x => x.ProductId == candidateProductId)
                        .Sum(x => x.Stock);
        }
        
        /// <summary>
        /// Single throws when the cost price list has no entry, or several entries, for the id.
        /// </summary>
        private static decimal GetCostPrice(IEnumerable<ProductCostPriceDTO> currentCostPrices, int productId)
        {
            return currentCostPrices.Single(x => x.ProductId == productId).CostPrice;
        }

        /// <summary>
        /// Aggregated purchase of one result row: quantity in base units and the line total amount.
        /// </summary>
        private class ProductPurchase
        {
            public int ProductId { get; set; }
            public string ProductName { get; set; }
            public decimal Quantity { get; set; }
            public decimal Amount { get; set; }
        }
        
        /// <summary>
        /// A stock product and the purchased product ids (ParentIds) that map to it.
        /// </summary>
        private class StockProduct
        {
            public int Id { get; set; }
            public string Name { get; set; }
            public int[] ParentIds { get; set; }
        }
        
        /// <summary>
        /// Selects the positive-quantity note lines that belong to the id, directly or as parents
        /// of a stock product, and totals them.
        /// </summary>
        private static ProductPurchase GetPurchasedTotal(IncomingDeliveryNoteForEditionDTO note, int productId, StockProduct[] stockProducts)
        {
            var stockProduct = stockProducts.SingleOrDefault(x => x.Id == productId);
            var candidateProductIds = stockProduct?.ParentIds ?? productId.AsArray();
            var lines = note.Lines
                .Where(x => candidateProductIds.Contains(x.Product.Id) && x.QuantityInPurchaseUnit > 0)
                .ToArray();
            // The name comes from the stock product, or else from the first matching line.
            // Quantity is converted to base units through each line's UnitToBaseFactor, while the
            // amount stays in money.
            return new ProductPurchase
                   {
                       ProductId = stockProduct?.Id ?? productId,
                       ProductName = stockProduct?.Name ?? lines.First().Product.Name,
                       Quantity = lines.Sum(x => x.QuantityInPurchaseUnit * x.Product.Unit.UnitToBaseFactor),
                       Amount = lines.Sum(x => GetTotal(x))
                   };
        }
        
        /// <summary>
        /// Line total from quantity, unit price, percentage discount and cash discount, computed to
        /// 5 decimals.
        /// </summary>
        public static decimal GetTotal(IncomingDeliveryNoteLineForEditionDTO line)
        {
            // The discount percentage is passed as a fraction, so 15 becomes 0.15.
            return new LineAmountHelper()
                .GetTotalAmount(line.QuantityInPurchaseUnit, line.PricePerPurchaseUnit, line.DiscountPercentage/100m, line.CashDiscount, 5);
        }

        /// <summary>
        /// Distinct ids of products with a received quantity above zero. A product spread over
        /// several lines appears once.
        /// </summary>
        private static int[] GetPurchasedProductIds(IncomingDeliveryNoteForEditionDTO note)
        {
            return note.Lines
                .Where(x => x.QuantityInPurchaseUnit > 0.0m)
                .Select(x => x.Product.Id)
                .Distinct()
                .ToArray();
        }
    }
}
