/*
 * Exports sales per sale location as a file. Process fetches the report for the period and POS
 * groups from the service, and a new builder holding the Localize delegate writes it in the file
 * type the request names.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Handles the sale location sales file report request. The report service and report localizer
    /// are both supplied through the constructor.
    /// </summary>
    public class GetSaleLocationSalesFileReportHandler : AutoCommitMessageHandler<GetSaleLocationSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetSaleLocationSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetSaleLocationSalesFileReportRequest request)
        {
            // From, To and PosGroupsIds make up the whole query, and no other request value
            // affects the data.
            var report = service.GetSaleLocationSalesReport(request.From, request.To, request.PosGroupsIds);

            // With only the Localize delegate configured, the builder's output depends entirely on
            // the fetched report and FileType.
            return new GetSaleLocationSalesFileReportResponse { Report = new SaleLocationSalesReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}
