/*
 * Deletes a saved audit query by name and records an audit event that describes the removed query.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Services;

public class DeleteAuditQueryHandler : AutoCommitMessageHandler<DeleteAuditQueryRequest>
{
	private readonly IAuditEventDAO auditory;
	private readonly IAuditQueryDAO queryDAO;

	public DeleteAuditQueryHandler(IAuditQueryDAO queryDAO, IAuditEventDAO auditory)
	{
		this.queryDAO = queryDAO;
		this.auditory = auditory;
	}

	protected override AbstractMessage Process(DeleteAuditQueryRequest request)
	{
		// First throws InvalidOperationException when no stored query has the requested name. If
		// several queries share the name, only the first match is removed.
		var query = queryDAO.GetAll().First(x => x.Name == request.Name);
		queryDAO.Remove(query);

		// The event is registered after removal, using the query object still held in memory for
		// its text and details.
		auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.AuditQuery_Delete, request).Text(POS.Common.Localization.Res.Msg.MSG_AUDIT_QUERY_DELETED, Audit.String(query))
			.Details(Audit.Details(query)));
		
		return new DeleteAuditQueryResponse();
	}
}
