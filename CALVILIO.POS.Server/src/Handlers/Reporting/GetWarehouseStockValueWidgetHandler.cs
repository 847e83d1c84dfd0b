/*
 * Assembles a stock value dashboard widget for one warehouse. The warehouse is found by id and
 * passed, as a collection made by AsArray, to four widget DAO queries: stock value per major
 * group, pending purchase orders, products under minimum stock and overall stock value. Their
 * results fill a single details DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWarehouseStockValueWidgetHandler : AutoCommitMessageHandler<GetWarehouseStockValueWidgetRequest>
    {
        private readonly IWidgetDAO widgetDao;
        private readonly IWarehouseRepository warehouseRepository;

        public GetWarehouseStockValueWidgetHandler(
            IWidgetDAO widgetDao,
            IWarehouseRepository warehouseRepository)
        {
            this.widgetDao = widgetDao;
            this.warehouseRepository = warehouseRepository;
        }

        protected override AbstractMessage Process(GetWarehouseStockValueWidgetRequest request)
        {
            // The same collection is passed to all four queries, so every part of the widget
            // describes the same warehouse.
            var warehouse = warehouseRepository.FindById(request.WarehouseId).AsArray();

            var majorGroupStockValues = widgetDao.GetMajorGroupStockValues(warehouse);
            var pendingOrders = widgetDao.GetPendingPurchaseOrders(warehouse);
            var productsUnderMinStock = widgetDao.GetProductsUnderMinStock(warehouse);
            var warehouseStockValue = widgetDao.GetWarehouseStockValue(warehouse);

            // Summary takes the first stock-value row, relying on the query returning a row for
            // the single warehouse passed. If the result were empty, indexing it would throw.
            var details = new WarehouseStockValueDetailsWidgetDTO
            {
                Summary = warehouseStockValue[0],
                MajorGroups = majorGroupStockValues,
                PendingOrders = pendingOrders,
                ProductsUnderMinStock = productsUnderMinStock,
            };

            return new GetWarehouseStockValueWidgetResponse
            {
                Details = details,
            };
        }
    }
}
