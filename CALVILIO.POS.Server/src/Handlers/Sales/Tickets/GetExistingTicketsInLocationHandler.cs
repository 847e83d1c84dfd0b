/*
 * Returns summaries of the tickets opened in one sale location of a sale center. The class derives
 * from AbstractMessageHandler and overrides Handle directly rather than Process. It queries the
 * repository by sale center id and location name with false as the third argument, then maps each
 * ticket to a summary DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetExistingTicketsInLocationHandler : AbstractMessageHandler<GetExistingTicketsInLocationRequest>
{
    private readonly ITicketRepository repository;
    private readonly IMapper<Ticket, TicketSummaryDTO> mapper;

    public GetExistingTicketsInLocationHandler(ITicketRepository repository, IMapper<Ticket, TicketSummaryDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(GetExistingTicketsInLocationRequest message)
    {
        var tickets = repository.FindOpenedInLocation(message.SaleCenterId, message.SaleLocationName, false);

        return new GetExistingTicketsInLocationResponse()
        {
            Tickets = tickets.Select(x => mapper.Map(x)).ToArray()
        };
    }
}
