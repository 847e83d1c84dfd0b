/*
 * Answers a stock query for a list of product ids. It fetches the current stock rows for those ids
 * from the stock service, passing null as the first argument. CreateStocks then regroups the rows
 * into one entry per product and size/color variant, each with per-warehouse stock and a summed
 * total. Before replying, Process requires that every entry lists the same number of warehouses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Handlers.Warehouse;

public class GetProductsInListStockHandler : AutoCommitMessageHandler<GetProductsInListStockRequest>
{
    private readonly IStockService stockService;

    public GetProductsInListStockHandler(IStockService stockService)
    {
        this.stockService = stockService;
    }

    protected override AbstractMessage Process(GetProductsInListStockRequest request)
    {
        // The array is materialized here because CreateStocks scans allStocks once per product id,
        // and a lazy sequence would be re-evaluated on each scan.
        var stocks = stockService.GetCurrentStock(null, request.ProductIds).ToArray();
        var dtos = CreateStocks(request.ProductIds, stocks);

        // Without this guard, an empty result would give a distinct count of 0, not 1, and the
        // check would fail.
        if (dtos.Any())
        {
            Check.Ensure(
                dtos.Select(x => x.Stocks.Length).Distinct().Count() == 1,
                "Todos los productos deberían tener el mismo número de almacenes"
            );
        }

        return new GetProductsInListStockResponse { Stocks = dtos };
    }

    /// <summary>
    /// Product ids are processed in the given order, so a duplicated id yields duplicated entries
    /// and an id with no stock rows yields none. Rows are grouped by size id, name and priority
    /// plus color id, name and priority, and ProductName comes from the group's first row. Example:
    /// rows for product 7, size M, color Red, with warehouse 2 holding 3 and warehouse 1 holding 4,
    /// give one entry with TotalStock 7 and Stocks listing warehouse 1 then warehouse 2.
    /// </summary>
    public static ProductInListStockDTO[] CreateStocks(IEnumerable<int> productIds, IEnumerable<CurrentStockDTO> allStocks)
    {
        return productIds.SelectMany(productId => 
            allStocks
                .Where(x => x.ProductId == productId)
                .GroupBy(x => new { SizeId = x.Size.Id, SizeName = x.Size.Name, SizePriority = x.Size.Priority, ColorId = x.Color.Id, ColorName = x.Color.Name, ColorPriority = x.Color.Priority })
                .Select(group => new ProductInListStockDTO
                {
                    ProductId = productId,
                    SizeId = group.Key.SizeId,
                    SizeName = group.Key.SizeName,
                    SizePriority = group.Key.SizePriority,
                    ColorId = group.Key.ColorId,
                    ColorName = group.Key.ColorName,
                    ColorPriority = group.Key.ColorPriority,
                    ProductName = group.First().ProductName,
                    TotalStock = group.Sum(x => x.Stock),
                    Stocks = group
                        .OrderBy(x => x.WarehouseId)
                        .Select(
                            cs => new ProductInListStockInWarehouseDTO
                            {
                                WarehouseId = cs.WarehouseId,
                                WarehouseName = cs.WarehouseName,
                                Stock = cs.Stock
                            }
                        )
                        .ToArray()
                }))
            .ToArray();
    }
}
