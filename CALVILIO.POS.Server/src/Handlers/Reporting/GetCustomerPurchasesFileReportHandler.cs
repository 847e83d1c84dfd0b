/*
 * Turns a customer-purchases request into a file. Process pulls the report data for a date range
 * and a set of POS groups, then lets a per-request builder export that data in the requested
 * FileType for the response.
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
    /// Handles the customer purchases file report request. The report service and report localizer
    /// are both supplied through the constructor.
    /// </summary>
    public class GetCustomerPurchasesFileReportHandler : AutoCommitMessageHandler<GetCustomerPurchasesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetCustomerPurchasesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetCustomerPurchasesFileReportRequest request)
        {
            // Only From, To and PosGroupsIds reach the service. Unlike the cancellation handlers,
            // this request passes no category ids, and nothing else from the request is used for
            // the query.
            var report = service.GetCustomerPurchasesReport(request.From, request.To, request.PosGroupsIds);

            // The builder takes nothing but the Localize delegate, so its output depends only on
            // the fetched data and the chosen file type.
            return new GetCustomerPurchasesFileReportResponse { Report = new CustomerPurchasesReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}
