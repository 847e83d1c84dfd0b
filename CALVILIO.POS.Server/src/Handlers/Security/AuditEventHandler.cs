/*
 * Handles an audit event request by passing the event it carries to the audit DAO for
 * registration, then replies with an empty response.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Services;

public class AuditEventHandler : AutoCommitMessageHandler<AuditEventRequest>
{
	private readonly IAuditEventDAO dao;

	public AuditEventHandler(IAuditEventDAO dao)
	{
		this.dao = dao;
	}

	protected override AbstractMessage Process(AuditEventRequest request)
	{
		dao.Register(request.Event);
		return new AuditEventResponse();
	}
}
