/*
 * Handles a request to clear one report's default view. The report id goes to the DAO's
 * ClearDefault, one audit entry records that id, and an empty response is returned.
 */
using CALVILIO.POS.Bus.Reporting.Messages;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	/// <summary>
	/// Removes the default mark from the given report's views and audits the change.
	/// </summary>
	public class ClearDefaultReportViewHandler : AutoCommitMessageHandler<ClearDefaultReportViewRequest>
	{
        private readonly IReportViewDAO dao;
        private readonly IAuditEventDAO audit;

        public ClearDefaultReportViewHandler(IReportViewDAO dao, IAuditEventDAO audit)
		{
            this.dao = dao;
            this.audit = audit;
        }


        protected override AbstractMessage Process(ClearDefaultReportViewRequest request)
        {
            // ClearDefault runs before the audit call, so an exception from it leaves no audit
            // entry for this request.
            dao.ClearDefault(request.ReportId);
            // Only the report id reaches the audit text; unlike adding a view, no view name is
            // known here.
            audit.Register(Audit.Event(AuditEventType.ReportView_ClearDefault, request)
                .Text(Res.Msg.MSG_REPORT_VIEW_CLEAR_DEFAULT,request.ReportId));

            return new ClearDefaultReportViewResponse();
        }
    }
}
