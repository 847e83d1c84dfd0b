/*
 * Returns stock values for every warehouse the per-user data service links to the sending user. It
 * calls the same GetWarehouseStockValue query as the single-warehouse widget, once for the whole
 * set, and returns its rows unchanged.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWarehousesStockValuesWidgetHandler : AutoCommitMessageHandler<GetWarehousesStockValuesWidgetRequest>
    {
        private readonly IWidgetDAO widgetDao;
        private readonly IDataByUserService dataByUser;

        public GetWarehousesStockValuesWidgetHandler(
            IWidgetDAO widgetDao,
            IDataByUserService dataByUser)
        {
            this.widgetDao = widgetDao;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetWarehousesStockValuesWidgetRequest request)
        {
            // The sender must carry a user id. The warehouses are gathered into an array before
            // being handed to the DAO.
            var warehouses = dataByUser
                .GetWarehousesBy(request.Sender.UserId.Value)
                .ToArray();

            var warehouseStockValues = widgetDao.GetWarehouseStockValue(warehouses);

            return new GetWarehousesStockValuesWidgetResponse
            {
                Values = warehouseStockValues,
            };
        }
    }
}
