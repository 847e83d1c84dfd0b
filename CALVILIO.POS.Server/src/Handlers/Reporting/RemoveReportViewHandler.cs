/*
 * Removes a named view of a report, audits the removal with the view name and the report id, and
 * returns an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class RemoveReportViewHandler : AutoCommitMessageHandler<RemoveReportViewRequest>
{
    private readonly IReportViewDAO dao;
    private readonly IAuditEventDAO audit;

    public RemoveReportViewHandler(IReportViewDAO dao, IAuditEventDAO audit)
    {
        this.dao = dao;
        this.audit = audit;
    }

    protected override AbstractMessage Process(RemoveReportViewRequest request)
    {
        // A view is identified by the pair of report id and name.
        dao.Remove(request.ReportId, request.Name);
        audit.Register(Audit.Event(ReportView_Remove, request)
            .Text(Res.Msg.MSG_REPORT_VIEW_REMOVED, request.Name, request.ReportId));
        return new RemoveReportViewResponse();
    }
}
