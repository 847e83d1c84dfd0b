/*
 * Returns audit monitor events for an invoice by loading it and querying the audit DAO with every
 * ticket global id the invoice reports.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Domain.Repositories;
using Services;

public class GetAuditMonitorEventsForInvoiceHandler: AutoCommitMessageHandler<GetAuditMonitorEventsForInvoiceRequest>
{
	private readonly IAuditEventDAO dao;
	private readonly IInvoiceRepository repository;

	public GetAuditMonitorEventsForInvoiceHandler(IAuditEventDAO dao, IInvoiceRepository repository)
	{
		this.dao = dao;
		this.repository = repository;
	}

	protected override AbstractMessage Process(GetAuditMonitorEventsForInvoiceRequest request)
	{
		var entity = repository.FindById(request.InvoiceId);
		// All ids from GetTicketGlobalIds go into one DAO query, not one query per ticket.
		var events = dao.FindForTickets(entity.GetTicketGlobalIds());
		return new GetAuditMonitorEventsForInvoiceResponse {Events = events.ToArray()};
	}
}
