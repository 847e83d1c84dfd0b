/*
 * Loads the audit events matching the request's monitor options, wraps them with the query name
 * and date range in a report DTO, and returns that report exported to the requested file type by a
 * builder that uses the localizer.
 */
using CALVILIO.POS.Reports;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using log4net;

namespace CALVILIO.POS.Server.Handlers.Reporting;

/// <summary>
/// Handles audit file report requests; the constructor only stores the audit event DAO and report
/// localizer that the container supplies.
/// </summary>
public class GetAuditFileReportHandler : AutoCommitMessageHandler<GetAuditFileReportRequest>
{
    private readonly IAuditEventDAO dao;
    private readonly IReportLocalizer localizer;

    public GetAuditFileReportHandler(IAuditEventDAO dao, IReportLocalizer localizer)
    {
        this.dao = dao;
        this.localizer = localizer;
    }

    protected override AbstractMessage Process(GetAuditFileReportRequest request)
    {
        // The From and To range comes from the same options used to query the DAO, so the report's
        // range matches its filter.
        var report = new AuditReportDTO(request.QueryName, request.Options.From, request.Options.To, dao.FindByMonitorOptions(request.Options));

        // Localize is passed as a delegate, so the builder does the translating during export.
        return new GetAuditFileReportResponse { Report = new AuditReportBuilder(localizer.Localize, request.IncludeEvents).ExportTo(request.FileType, report) };
    }
}
