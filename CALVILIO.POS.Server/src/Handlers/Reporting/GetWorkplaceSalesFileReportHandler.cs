/*
 * Answers a workplace sales request with an exported file. The report service returns data for the
 * dates and POS group ids, and a builder renders it in the requested file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq.Expressions;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Produces the workplace sales file. The report service and localizer are fixed at
    /// construction and never reassigned by this class.
    /// </summary>
    public class GetWorkplaceSalesFileReportHandler : AutoCommitMessageHandler<GetWorkplaceSalesFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetWorkplaceSalesFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetWorkplaceSalesFileReportRequest request)
        {
            // IncludeSalesByBusinessDay does not reach the query, so the same data is fetched
            // whichever way the flag is set.
            var report = service.GetWorkplaceSalesReport(request.From, request.To, request.PosGroupsIds);

            // The flag is handed only to the builder, together with the localize delegate, and
            // ExportTo's result becomes the response's Report.
            return new GetWorkplaceSalesFileReportResponse { Report = new WorkplaceSalesReportBuilder(localizer.Localize, request.IncludeSalesByBusinessDay).ExportTo(request.FileType, report) };
        }
    }
}
