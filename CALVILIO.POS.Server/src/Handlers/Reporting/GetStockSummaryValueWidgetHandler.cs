/*
 * Builds the stock value widget for the calling user. It resolves the warehouses linked to the
 * sender's user id and asks the widget DAO for the combined stock value of those warehouses.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetStockSummaryValueWidgetHandler : AutoCommitMessageHandler<GetStockSummaryValueWidgetRequest>
    {
        private readonly IWidgetDAO widgetDao;
        private readonly IDataByUserService dataByUser;

        public GetStockSummaryValueWidgetHandler(IWidgetDAO widgetDao, IDataByUserService dataByUser) : base()
        {
            this.widgetDao = widgetDao;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetStockSummaryValueWidgetRequest request)
        {
            // UserId.Value throws InvalidOperationException if the sender has no user id. The
            // warehouse sequence is only turned into an array when it is handed to the DAO.
            var warehouses = dataByUser.GetWarehousesBy(request.Sender.UserId.Value);

            return new GetStockSummaryValueWidgetResponse {
                Value = widgetDao.GetStockValue(warehouses.ToArray())
            };
        }
    }
}
