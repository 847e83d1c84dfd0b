/*
 * Exports sales per payment method as a file. Process reads the report for the given period and
 * POS groups from the service, and a new builder holding the localizer's delegate exports it in
 * the requested format.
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
    /// Handles the payment method sales file report request. The report service and report
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetPaymentMethodSalesFileReportHandler : AutoCommitMessageHandler<GetPaymentMethodSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetPaymentMethodSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetPaymentMethodSalesFileReportRequest request)
        {
            // Dates and PosGroupsIds form the whole query. This request has no delivery-note
            // switch, unlike the product-sales handlers.
            var report = service.GetPaymentMethodSalesReport(request.From, request.To, request.PosGroupsIds);

            // The builder is configured by the Localize delegate alone, so the file depends only
            // on the fetched report and FileType.
            return new GetPaymentMethodSalesFileReportResponse { Report = new PaymentMethodSalesReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}
