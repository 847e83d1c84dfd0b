/*
 * Handles a request to add a report view. The view's report id, name, JSON configuration and
 * default flag go to the report-view DAO, then one audit entry records the name and report id, and
 * an empty response is returned.
 */
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Server.Services;

using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
	/// <summary>
	/// Stores a saved report view and audits it with its name and report id.
	/// </summary>
	public class AddReportViewHandler : AutoCommitMessageHandler<AddReportViewRequest>
	{
        private readonly IReportViewDAO dao;
        private readonly IAuditEventDAO audit;

        public AddReportViewHandler(IReportViewDAO dao, IAuditEventDAO audit)
		{
            this.dao = dao;
            this.audit = audit;
        }


        protected override AbstractMessage Process(AddReportViewRequest request)
        {
            // Add runs before the audit call, so if it throws, Process exits before any audit
            // entry is registered.
            dao.Add(request.View.ReportId, request.View.Name, request.View.JsonConfiguration, request.View.IsDefault);
            audit.Register(Audit.Event(AuditEventType.ReportView_Add, request)
                .Text(Res.Msg.MSG_REPORT_VIEW_ADDED, request.View.Name, request.View.ReportId));

            // The response carries no data; the caller learns only that Process returned without
            // throwing.
            return new AddReportViewResponse();
        }
    }
}
