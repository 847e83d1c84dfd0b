/*
 * Answers a user sales by time frame request with an exported file. Data for the dates, the time
 * frame group and the POS group ids comes from the report service. A builder renders that data in
 * the requested file type.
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
    /// Builds the user sales file for a time frame. Both dependencies come in through the
    /// constructor and are held in read-only fields afterwards.
    /// </summary>
    public class GetUserSalesByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetUserSalesByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetUserSalesByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetUserSalesByTimeFrameFileReportRequest request)
        {
            // The service sees the time frame only by its id.
            var report = service.GetUserSalesByTimeFrameReport(request.From, request.To, request.TimeFrameGroupId, request.PosGroupsIds);

            // The builder takes request.TimeFrameName alongside the localize delegate, and that
            // name is never used in the query.
            return new GetUserSalesByTimeFrameFileReportResponse { Report = new UserSalesByTimeFrameReportBuilder(localizer.Localize, request.TimeFrameName).ExportTo(request.FileType, report) };
        }
    }
}
