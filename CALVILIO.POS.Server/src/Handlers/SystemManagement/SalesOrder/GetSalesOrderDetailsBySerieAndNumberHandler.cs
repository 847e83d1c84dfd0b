/*
 * Looks up a sales order by its series and number and returns its list view, its print previews
 * and the audit events recorded for its ticket. When no order matches, an empty response with no
 * Details is returned. Otherwise a print job batch is built from the order's point of sale, and
 * its previews are mapped to DTOs. These steps match the id-based details handler; only the lookup
 * differs.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GetSalesOrderDetailsBySerieAndNumberHandler : AutoCommitMessageHandler<GetSalesOrderDetailsBySerieAndNumberRequest>
{
	private readonly ISalesOrderRepository salesOrderRepository;
	private readonly IPrintJobBatchFactory batchFactory;
	private readonly IMapper<PrintPreview, PrintPreviewDTO> previewMapper;
	private readonly IMapper<CALVILIO.POS.Domain.Ordering.SalesOrder, SalesOrderInListDTO> noteMapper;
	private readonly IAuditEventDAO eventsDAO;

	public GetSalesOrderDetailsBySerieAndNumberHandler(
		ISalesOrderRepository salesOrderRepository,
		IPrintJobBatchFactory batchFactory,
		IMapper<PrintPreview, PrintPreviewDTO> previewMapper,
		IMapper<CALVILIO.POS.Domain.Ordering.SalesOrder, SalesOrderInListDTO> noteMapper,
		IAuditEventDAO eventsDAO)
	{
		this.salesOrderRepository = salesOrderRepository;
		this.batchFactory = batchFactory;
		this.previewMapper = previewMapper;
		this.noteMapper = noteMapper;
		this.eventsDAO = eventsDAO;
	}

	protected override AbstractMessage Process(GetSalesOrderDetailsBySerieAndNumberRequest request)
	{
		var so = this.salesOrderRepository.GetBySerialNumber(request.Serie, request.Number);

		// A missing order is not treated as an error. The caller receives a response whose Details
		// is left unset and must check for that.
		if (so == null)
		{
			return new GetSalesOrderDetailsBySerieAndNumberResponse();
		}
		// Unlike the zip handler, no template is passed here. The batch is built from the order's
		// own Pos together with the order.
		var batch = this.batchFactory.Create(so.Pos, so);
		var previews = batch.GetPrintPreview();
		// The audit lookup takes a collection of ticket ids, so the single global id of the
		// order's ticket is wrapped with AsArray.
		var auditEvents = this.eventsDAO.FindForTickets(so.Ticket.GlobalId.AsArray()).ToArray();
		return new GetSalesOrderDetailsBySerieAndNumberResponse
		{
			Details = new SalesOrderDetailsDTO
			{
				SalesOrder = noteMapper.Map(so),
				Previews = previews.Select(previewMapper.Map).ToArray(),
				AuditEvents = auditEvents
			}
		};
	}
}
