/*
 * Answers a sale-center-sales-by-time-frame request. It fetches the report from the report service
 * for the requested date range, time frame group and POS groups. When the request names a time
 * frame, the report's rows are then reordered so that time frame comes first, and the same report
 * object goes back in the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSaleCenterSalesByTimeFrameReportHandler : AutoCommitMessageHandler<GetSaleCenterSalesByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetSaleCenterSalesByTimeFrameReportHandler(IReportService service) : base()
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetSaleCenterSalesByTimeFrameReportRequest request)
        {
            var report = service.GetSaleCenterSalesByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds);
            return new GetSaleCenterSalesByTimeFrameReportResponse { Report = ApplySortToReport(report, request.TimeFrameName) };
        }

        /// <summary>
        /// Reorders the Sales rows in place and returns the same report instance. Only the order
        /// changes: no row is added or dropped.
        /// </summary>
        private Bus.Reporting.DTOs.SaleCenterSalesByTimeFrameReportDTO ApplySortToReport(Bus.Reporting.DTOs.SaleCenterSalesByTimeFrameReportDTO report, string timeFrameName)
        {
            // With a null or empty time frame name, the rows keep the order the service produced.
            if (string.IsNullOrEmpty(timeFrameName))
            {
                return report;
            }

            var items = report.Sales;
            // False sorts before true, so rows whose TimeFrameName equals the requested name lead.
            // Within each block, rows go by InvoiceCount from high to low, then by SaleCenterName.
            // For "Lunch", the rows (Dinner,9), (Lunch,3), (Lunch,7) become (Lunch,7), (Lunch,3),
            // (Dinner,9).
            items = items
                .OrderBy(x => x.TimeFrameName != timeFrameName)
                .ThenByDescending(x => x.InvoiceCount)
                .ThenBy(x => x.SaleCenterName)
                .ToArray();

            report.Sales = items;
            return report;
        }
    }
}
