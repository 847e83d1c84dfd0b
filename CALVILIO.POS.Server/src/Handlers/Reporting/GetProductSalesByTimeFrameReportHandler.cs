/*
 * Answers a product-sales-by-time-frame report request. The report service builds the report from
 * the date range, time frame group, POS groups and delivery-note flag. ApplySortToReport can then
 * lift the rows of one named time frame to the top, and the same report object is returned with
 * its Sales array replaced.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetProductSalesByTimeFrameReportHandler : AutoCommitMessageHandler<GetProductSalesByTimeFrameReportRequest>
    {
        private readonly IReportService service;

        public GetProductSalesByTimeFrameReportHandler(IReportService service)
        {
            this.service = service;
        }

        protected override AbstractMessage Process(GetProductSalesByTimeFrameReportRequest request)
        {
            var report = service.GetProductSalesByTimeFrameReport(request.From,
                                                                  request.To,
                                                                  request.TimeFrameGroupId,
                                                                  request.PosGroupsIds,
                                                                  request.IncludeDeliveryNotes);

            return new GetProductSalesByTimeFrameReportResponse
            {
                Report = ApplySortToReport(report, request.TimeFrameName)
            };
        }

        private ProductSalesByTimeFrameReportDTO ApplySortToReport(ProductSalesByTimeFrameReportDTO report,
                                                                   string timeFrameName)
        {
            // A null or empty time frame name skips sorting and returns the report as built.
            if (string.IsNullOrEmpty(timeFrameName))
            {
                return report;
            }

            ProductSalesByTimeFrameDTO[] reportSales = report.Sales;

            // Rows whose TimeFrameName equals the request's name, compared case-sensitively, come
            // first because false orders before true. Both parts are then ordered by TotalQuantity
            // descending and SaleFormatName ascending. For example, asking for "Lunch" turns Lunch
            // 2, Dinner 9, Lunch 7 into Lunch 7, Lunch 2, Dinner 9.
            reportSales = reportSales.OrderBy(x => x.TimeFrameName != timeFrameName)
                                     .ThenByDescending(x => x.TotalQuantity)
                                     .ThenBy(x => x.SaleFormatName)
                                     .ToArray();
            report.Sales = reportSales;

            return report;
        }
    }
}
