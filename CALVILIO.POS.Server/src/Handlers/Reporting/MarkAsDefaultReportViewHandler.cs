/*
 * Marks a named report view as the default for a report, records an audit event naming the view
 * and the report id, and replies with an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Bus.Security.DTOs.AuditEventType;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class MarkAsDefaultReportViewHandler : AutoCommitMessageHandler<MarkAsDefaultReportViewRequest>
{
    private readonly IReportViewDAO dao;
    private readonly IAuditEventDAO audit;

    public MarkAsDefaultReportViewHandler(IReportViewDAO dao, IAuditEventDAO audit)
    {
        this.dao = dao;
        this.audit = audit;
    }

    protected override AbstractMessage Process(MarkAsDefaultReportViewRequest request)
    {
        // The DAO change runs before auditing, so if it throws, no audit entry is written.
        dao.MarkAsDefault(request.ReportId, request.Name);
        audit.Register(Audit.Event(ReportView_SetDefault, request)
            .Text(Res.Msg.MSG_REPORT_VIEW_SET_AS_DEFAULT, request.Name, request.ReportId));
        return new MarkAsDefaultReportViewResponse();
    }
}
