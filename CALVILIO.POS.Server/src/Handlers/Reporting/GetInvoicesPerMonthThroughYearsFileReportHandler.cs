/*
 * Exports invoice figures per month across years as a file. Process fetches the report for the
 * requested period and POS groups, then a new localized builder writes it in the requested file
 * type.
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
    /// Handles the invoices per month through years file report request. The report service and
    /// localizer are supplied through the constructor.
    /// </summary>
    public class GetInvoicesPerMonthThroughYearsFileReportHandler : AutoCommitMessageHandler<GetInvoicesPerMonthThroughYearsFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetInvoicesPerMonthThroughYearsFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetInvoicesPerMonthThroughYearsFileReportRequest request)
        {
            // From and To bound the period handed to the service. Together with PosGroupsIds, they
            // are the only request values used for the query.
            var report = service.GetInvoicesPerMonthThroughYearsReport(request.From, request.To, request.PosGroupsIds);

            // The builder holds only the Localize delegate. Any arrangement of months and years in
            // the output is therefore built from the fetched data inside ExportTo.
            return new GetInvoicesPerMonthThroughYearsFileReportResponse { Report = new InvoicesPerMonthThroughYearsReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}
