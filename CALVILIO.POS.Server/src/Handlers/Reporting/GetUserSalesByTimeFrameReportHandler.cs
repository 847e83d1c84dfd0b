/*
 * Fetches the user sales-by-time-frame report from the report service for a date range, time-frame
 * group and POS groups. When the request names a time frame, the rows are reordered before the
 * report is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetUserSalesByTimeFrameReportHandler : AutoCommitMessageHandler<GetUserSalesByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetUserSalesByTimeFrameReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetUserSalesByTimeFrameReportRequest request)
        {
            var report = service.GetUserSalesByTimeFrameReport(
                request.From,
                request.To,
                request.TimeFrameGroupId,
                request.PosGroupsIds);

            return new GetUserSalesByTimeFrameReportResponse
            {
                Report = ApplySortToReport(report, request.TimeFrameName),
            };
        }

        /// <summary>
        /// With a name given, rows of that time frame come first (false sorts before true), then
        /// rows with a higher InvoiceCount, then UserName ascending. For example, with "Lunch", the
        /// rows (Dinner,10,u1), (Lunch,3,u2), (Lunch,7,u3) come out as u3, u2, u1. A null or empty
        /// name keeps the service's order. Sales is replaced on the same report object, and that
        /// object is returned.
        /// </summary>
        private UserSalesByTimeFrameReportDTO ApplySortToReport(UserSalesByTimeFrameReportDTO report, string timeFrameName)
        {
            if (string.IsNullOrEmpty(timeFrameName))
                return report;

            var newSales = report.Sales;
            newSales = newSales
                .OrderBy(x => x.TimeFrameName != timeFrameName)
                .ThenByDescending(x => x.InvoiceCount)
                .ThenBy(x => x.UserName)
                .ToArray();

            report.Sales = newSales;

            return report;
        }
    }
}
