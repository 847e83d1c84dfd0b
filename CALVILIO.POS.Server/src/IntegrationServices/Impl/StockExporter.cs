/*
 * Reads stock rows from the stock service, narrowed by the category and warehouse ids in the
 * export parameters, and maps each to a StockModel for the writer under the "Stocks" element.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// ColorId and SizeId are written as NotFound when the stock row has no colour or size, so
    /// absent variants are distinguished from id values.
    /// </summary>
    public class StockExporter<TDocument>(IModelWriter<TDocument> writer, IStockService stockService)
        : MasterDataExporter<TDocument, StockModel>(writer)
    {
        protected override string ElementName => "Stocks";

        /// <summary>
        /// GetStocksToExport runs when this method is called, but the Select is lazy, so models are
        /// built only as the caller enumerates them. Quantity takes QuantityInSaleUnit, not any
        /// other unit the stock row may hold.
        /// </summary>
        protected override IEnumerable<StockModel> GetItemsToExport(ExportMasterDataParamsDTO @params) =>
            stockService.GetStocksToExport(@params.CategoryIdToFilterProducts, @params.WarehouseIdToFilterStocks)
                .Select(
                    stock => new StockModel
                    {
                        WarehouseId = stock.WarehouseId,
                        ProductId = stock.ProductId, 
                        Quantity = stock.QuantityInSaleUnit,
                        ColorId = stock.ColorId is not null ? XOptionalNullable<int>.Found("ColorId", stock.ColorId.Value) : XOptionalNullable<int>.NotFound("ColorId"),
                        SizeId = stock.SizeId is not null ? XOptionalNullable<int>.Found("SizeId", stock.SizeId.Value) : XOptionalNullable<int>.NotFound("SizeId"),
                    }
                );
    }
}
