/*
 * Returns audit monitor events for a delivery note. It loads the note, takes the global id of its
 * ticket, and asks the audit DAO for the events tied to that single ticket.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Services;

public class GetAuditMonitorEventsForDeliveryNoteHandler: AutoCommitMessageHandler<GetAuditMonitorEventsForDeliveryNoteRequest>
{
	private readonly IAuditEventDAO dao;
	private readonly IDeliveryNoteRepository repository;

	public GetAuditMonitorEventsForDeliveryNoteHandler(IAuditEventDAO dao, IDeliveryNoteRepository repository)
	{
		this.dao = dao;
		this.repository = repository;
	}

	protected override AbstractMessage Process(GetAuditMonitorEventsForDeliveryNoteRequest request)
	{
		var entity = repository.FindById(request.DeliveryNoteId);
		// The id is wrapped in a one-element array because FindForTickets takes a set of ticket
		// ids.
		var events = dao.FindForTickets(new[] {entity.Ticket.GlobalId});
		return new GetAuditMonitorEventsForDeliveryNoteResponse {Events = events.ToArray()};
	}
}
