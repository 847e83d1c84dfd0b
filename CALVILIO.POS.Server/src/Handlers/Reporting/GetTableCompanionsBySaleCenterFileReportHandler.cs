/*
 * Answers a table companions by sale center request with an exported file. Report data is fetched
 * from the report service first. It is then passed with the localizer to a builder that writes it
 * in the requested file type.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Infrastructure.Localization;
using System.Linq.Expressions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    /// <summary>
    /// Produces the table companions file grouped by sale center. Both collaborators are read-only
    /// fields, so they cannot be replaced after the constructor runs.
    /// </summary>
    public class GetTableCompanionsBySaleCenterFileReportHandler : AutoCommitMessageHandler<GetTableCompanionsBySaleCenterFileReportRequest>
    {
        private readonly IReportService service;
        private readonly IReportLocalizer localizer;

        /// <summary>
        /// Arguments are stored without null checks, so a missing collaborator fails only when
        /// Process first uses it.
        /// </summary>
        public GetTableCompanionsBySaleCenterFileReportHandler(IReportService service, IReportLocalizer localizer)
        {
            this.service = service;
            this.localizer = localizer;
        }

        protected override AbstractMessage Process(GetTableCompanionsBySaleCenterFileReportRequest request)
        {
            var report = service.GetTableCompanionsBySaleCenterReport(request.From, request.To, request.PosGroupsIds, request.IncludeDeliveryNotes);

            // localizer.Localize is passed as a delegate bound to this localizer instance, so the
            // builder translates its text through it.
            return new GetTableCompanionsBySaleCenterFileReportResponse { Report = new TableCompanionsBySaleCenterReportBuilder(localizer.Localize).ExportTo(request.FileType, report) };
        }
    }
}
