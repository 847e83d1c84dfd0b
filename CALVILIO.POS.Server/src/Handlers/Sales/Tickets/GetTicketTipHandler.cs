/*
 * Reads a ticket without modifying it and returns its fixed tip settings converted to a tip DTO by
 * the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetTicketTipHandler : AutoCommitMessageHandler<GetTicketTipRequest>
{
    private readonly ITicketRepository repository;
    private readonly IMapper<FixedTipSettings, TipDTO> mapper;

    public GetTicketTipHandler(IMapper<FixedTipSettings, TipDTO> mapper,
                               ITicketRepository repository)
    {
        this.mapper = mapper;
        this.repository = repository;
    }

    /// <summary>
    /// TipSettings are passed to the mapper unchecked, so the response carries whatever the mapper
    /// makes of them, including when none are set.
    /// </summary>
    protected override AbstractMessage Process(GetTicketTipRequest request)
    {
        var ticket = repository.GetForReadOnly(request.TicketId);
        return new GetTicketTipResponse
        {
            Tip = mapper.Map(ticket.TipSettings)
        };
    }
}
