/*
 * Returns the unpaid scale sales report for a date range and a set of POS groups, all computed by
 * the report service. Unlike the other handlers here, it derives from AbstractMessageHandler and
 * overrides Handle itself instead of Process.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Services;
using log4net;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetUnpaidScaleSalesFileReportHandler : AbstractMessageHandler<GetUnpaidScaleSalesReportRequest>
    {
        private readonly IReportService service;

        public GetUnpaidScaleSalesFileReportHandler(IReportService service)
        {
            this.service = service;
        }

        public override AbstractMessage Handle(GetUnpaidScaleSalesReportRequest message)
        {
            var report = service.GetUnpaidScaleSalesReport(message.From, message.To, message.PosGroupsIds);

            return new GetUnpaidScaleSalesReportResponse
            {
                Report = report,
            };
        }
    }
}
