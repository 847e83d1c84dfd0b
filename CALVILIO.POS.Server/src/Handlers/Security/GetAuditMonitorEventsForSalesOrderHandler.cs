/*
 * Returns audit monitor events for a sales order. It loads the order with GetById, then queries
 * the audit DAO with the global id of the order's ticket.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using POS.Common;
using Domain.Repositories;
using Services;

public class GetAuditMonitorEventsForSalesOrderHandler: AutoCommitMessageHandler<GetAuditMonitorEventsForSalesOrderRequest>
{
	private readonly IAuditEventDAO dao;
	private readonly ISalesOrderRepository repository;

	public GetAuditMonitorEventsForSalesOrderHandler(IAuditEventDAO dao, ISalesOrderRepository repository)
	{
		this.dao = dao;
		this.repository = repository;
	}

	protected override AbstractMessage Process(GetAuditMonitorEventsForSalesOrderRequest request)
	{
		var entity = repository.GetById(request.OrderId);
		// AsArray turns the single global id into the collection form that FindForTickets takes,
		// like the one-element array used for delivery notes.
		var events = dao.FindForTickets(entity.Ticket.GlobalId.AsArray());
		return new GetAuditMonitorEventsForSalesOrderResponse {Events = events.ToArray()};
	}
}
