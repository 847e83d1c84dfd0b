/*
 * Reads a ticket without modifying it and returns the service charge applied to it, converted to a
 * DTO by the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetTicketServiceChargeHandler : AutoCommitMessageHandler<GetTicketServiceChargeRequest>
{
    private readonly ITicketRepository repository;
    private readonly IMapper<AppliedServiceCharge, ServiceChargeDTO> mapper;

    public GetTicketServiceChargeHandler(IMapper<AppliedServiceCharge, ServiceChargeDTO> mapper,
                                         ITicketRepository repository)
    {
        this.mapper = mapper;
        this.repository = repository;
    }

    /// <summary>
    /// The ticket's AppliedServiceCharge goes to the mapper with no check here, so what the
    /// response holds for a ticket without a charge is whatever the mapper returns.
    /// </summary>
    protected override AbstractMessage Process(GetTicketServiceChargeRequest request)
    {
        var ticket = repository.GetForReadOnly(request.TicketId);
        return new GetTicketServiceChargeResponse
        {
            ServiceCharge = mapper.Map(ticket.AppliedServiceCharge)
        };
    }
}
