/*
 * Returns the sales analytics report built by the report service. It forwards the request's date
 * range, POS groups, time frame group and delivery-note flag.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSalesAnalyticsReportHandler : AutoCommitMessageHandler<GetSalesAnalyticsReportRequest>
    {
        private readonly IReportService service;

        public GetSalesAnalyticsReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSalesAnalyticsReportRequest request)
        {
            // The argument order here differs from the other report calls: POS groups come before
            // the time frame group.
            var report = service.GetSalesAnalyticsReport(request.From, request.To, request.PosGroupsIds, request.TimeFrameGroupId, request.IncludeDeliveryNotes);
            return new GetSalesAnalyticsReportResponse { Report = report };
        }
    }
}
