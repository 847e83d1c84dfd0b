/*
 * Returns the item lines of one invoice as DTOs. Process loads the invoice by id, takes the lines
 * GetItemsLines yields and maps each one through the injected mapper. The lines go into an array
 * in the order the invoice returned them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetAllLinesInInvoiceHandler : AutoCommitMessageHandler<GetAllLinesInInvoiceRequest>
{
    private readonly IInvoiceRepository repository;
    private readonly IMapper<TicketLine, TicketLineDTO> mapper;

    public GetAllLinesInInvoiceHandler(
        IInvoiceRepository repository,
        IMapper<TicketLine, TicketLineDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllLinesInInvoiceRequest request)
    {
        var invoice = repository.FindById(request.InvoiceId);
        var lines = invoice.GetItemsLines();
        // ToArray runs every mapping before the response is built, so the DTOs are complete when
        // it leaves the handler.
        return new GetAllLinesInInvoiceResponse()
        {
            Lines = lines.Select(x => mapper.Map(x)).ToArray()
        };
    }
}
