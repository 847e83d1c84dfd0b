/*
 * Answers current-stock and lot queries by handing each request straight to the injected stock
 * service or lot search service; it keeps no state beyond those two.
 */
#nullable enable
using System.Collections.Generic;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Reports;

namespace CALVILIO.POS.Server.Services.Impl;

public class CurrentStockProvider : ICurrentStockProvider
{
    private readonly IStockService stockService;
    private readonly ILotSearchService lotSearchService;

    public CurrentStockProvider(IStockService stockService, ILotSearchService lotSearchService)
    {
        this.stockService = stockService;
        this.lotSearchService = lotSearchService;
    }

    public IEnumerable<CurrentStockDTO> GetStock(int productId, Maybe<int> warehouseId)
    {
        // An empty warehouse Maybe becomes null here, so the stock service gets a nullable id.
        // Note the argument order: warehouse first, then product.
        return stockService.GetCurrentStock(warehouseId.Convert(x => (int?)x).GetValueOr(null), productId);
    }

    public IEnumerable<LotInListDTO> GetLots(Maybe<int> productId, Maybe<int> warehouseId, Maybe<string> numberPattern, bool exactMatch)
    {
        // The filters stay as Maybe values and pass through unchanged.
        return lotSearchService.Search(productId, warehouseId, numberPattern, exactMatch);
    }
}
