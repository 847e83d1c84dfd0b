/*
 * Returns the audit monitor events that match the request's monitor options, with all filtering
 * left to the audit DAO.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Services;

public class GetAuditMonitorEventsHandler : AutoCommitMessageHandler<GetAuditMonitorEventsRequest>
{
	private readonly IAuditEventDAO dao;

	public GetAuditMonitorEventsHandler(IAuditEventDAO dao)
	{
		this.dao = dao;
	}

	protected override AbstractMessage Process(GetAuditMonitorEventsRequest message)
	{
		// The DAO result is materialized into an array for the response.
		return new GetAuditMonitorEventsResponse {Events = dao.FindByMonitorOptions(message.Options).ToArray()};
	}
}
