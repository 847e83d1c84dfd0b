/*
 * Produces a file of product sales grouped by customer. Process gets the sales data from the
 * report service and then exports it through a builder that also receives a customer filter text
 * and a product-detail switch taken from the request.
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
    /// Handles the customer sales by product file report request. Here the localizer field is named
    /// reportLocalizer and not localizer.
    /// </summary>
    public class GetCustomerSalesByProductFileReportHandler : AutoCommitMessageHandler<GetCustomerSalesByProductFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer reportLocalizer;

        public GetCustomerSalesByProductFileReportHandler(IReportService service, IReportLocalizer reportLocalizer)
        {
            this.service = service;
            this.reportLocalizer = reportLocalizer;
        }

        protected override AbstractMessage Process(GetCustomerSalesByProductFileReportRequest request)
        {
            // The service is given only the date range and POS group ids. CustomerFilterText and
            // ShowProductDetails are not part of this call, so they cannot change which data the
            // service returns.
            var report = service.GetCustomerSalesByProductReport(request.From, request.To, request.PosGroupsIds);

            // The filter text and the detail flag are positional constructor arguments after the
            // Localize delegate, and they are applied inside the builder during export. Their
            // order must match the builder's constructor.
            return new GetCustomerSalesByProductFileReportResponse { Report = new ProductSalesByCustomerReportBuilder(reportLocalizer.Localize, request.CustomerFilterText, request.ShowProductDetails).ExportTo(request.FileType, report) };
        }
    }
}
