/*
 * Builds the sales widget for the calling user. It looks up the workplaces linked to the sender's
 * user id and asks the widget DAO for sales limited to those workplaces.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSalesWidgetHandler : AutoCommitMessageHandler<GetSalesWidgetRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IDataByUserService dataByUser;

        public GetSalesWidgetHandler(IWidgetDAO dao, IDataByUserService dataByUser) : base()
        {
            this.dao = dao;
            this.dataByUser = dataByUser;
        }

        protected override AbstractMessage Process(GetSalesWidgetRequest request)
        {
            // UserId.Value throws InvalidOperationException when the sender carries no user id.
            // The workplaces are turned into an array before the DAO is called.
            var workplaces = dataByUser.GetWorkplacesBy(request.Sender.UserId.Value).ToArray();
            return new GetSalesWidgetResponse { Sales = dao.GetSales(workplaces) };
        }
    }
}
