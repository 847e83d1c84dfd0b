/*
 * Answers stock and lot queries by building request messages, sending them through the remote hub
 * proxy and returning the stock or lot lists from the typed response. Optional product, warehouse
 * and pattern filters arrive as Maybe values and become nullable or default fields on the
 * requests.
 */
using System;
using System.Collections.Generic;
using Castle.Core;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Castle Windsor creates a new instance each time this component is resolved.
    /// </summary>
    [Transient]
    public class HubClientCurrentStockProvider : ICurrentStockProvider
    {
        private readonly IMessageFactory messageFactory;
        private readonly IRemoteHubProxy proxy;

        public HubClientCurrentStockProvider(IMessageFactory messageFactory, IRemoteHubProxy proxy)
        {
            this.messageFactory = messageFactory;
            this.proxy = proxy;
        }

        public IEnumerable<CurrentStockDTO> GetStock(int productId, Maybe<int>warehouseId)
        {
            var request = this.messageFactory.Create<GetCurrentStockByProductRequest>();
            request.ProductId = productId;
            // The value is cast to int? before GetValueOr, so an empty warehouse is sent as null.
            request.WarehouseId = warehouseId.Convert(x => (int?) x).GetValueOr();

            var response = this.proxy.Process(request).As<GetCurrentStockByProductResponse>();

            return response.CurrentStock;
        }

        public IEnumerable<LotInListDTO> GetLots(Maybe<int> productId, Maybe<int> warehouseId, Maybe<string> numberPattern, bool exactMatch)
        {
            // Exactly one hub request is sent: the warehouse-specific search when a warehouse is
            // given, otherwise the fallback lambda runs the search across all warehouses.
            return warehouseId
                .Convert(wId => GetLotsForWarehouse(productId, wId, numberPattern, exactMatch))
                .GetValueOrCreateWith(() => GetLotsForAllWarehouses(productId, numberPattern, exactMatch));
        }

        private LotInListDTO[] GetLotsForWarehouse(Maybe<int> productId, int warehouseId, Maybe<string> numberPattern, bool exactMatch)
        {
            var request = this.messageFactory.Create<SearchLotsWithStockInWarehouseRequest>();
            // Empty product and pattern filters pass through GetValueOr; the warehouse is always
            // set, because this method runs only when one was given.
            request.ProductId = productId.Convert(x => (int?) x).GetValueOr();
            request.NumberPattern = numberPattern.GetValueOr();
            request.WarehouseId = warehouseId;
            request.ExactMatch = exactMatch;

            var response = this.proxy.Process(request).As<SearchLotsWithStockInWarehouseResponse>();
            return response.Lots;
        }

        private LotInListDTO[] GetLotsForAllWarehouses(Maybe<int> productId, Maybe<string> numberPattern, bool exactMatch)
        {
            var request = this.messageFactory.Create<SearchLotsRequest>();
            request.ProductId = productId.Convert(x => (int?) x).GetValueOr();
            request.NumberPattern = numberPattern.GetValueOr();
            request.ExactMatch = exactMatch;

            var response = this.proxy.Process(request).As<SearchLotsResponse>();
            return response.Lots;
        }
    }
}
