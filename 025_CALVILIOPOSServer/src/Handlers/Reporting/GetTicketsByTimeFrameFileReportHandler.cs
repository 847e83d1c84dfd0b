using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Linq.Expressions;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Builds the tickets file for a time frame. Its report service and localizer arrive through
    /// the constructor and stay fixed.
    /// </summary>
    public class GetTicketsByTimeFrameFileReportHandler : AutoCommitMessageHandler<GetTicketsByTimeFrameFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        public GetTicketsByTimeFrameFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }
    }
}
