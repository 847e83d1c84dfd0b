/*
 * Opens a new ticket at a sale location for the sender's terminal and user and returns it. A
 * ticket location is built from the request's location fields, and the POS and user are loaded by
 * the sender's ids. The repository then creates the ticket, which is claimed by that user before
 * being mapped to a DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class CreateNewTicketForLocationHandler
    : AutoCommitMessageHandler<CreateNewTicketForLocationRequest>
{
    private readonly IPosRepository posRepository;
    private readonly IUserRepository userRepository;
    private readonly ITicketRepository ticketRepository;
    private readonly IMapper<Ticket, TicketDTO> ticketMapper;

    public CreateNewTicketForLocationHandler(IPosRepository posRepository,
        IUserRepository userRepository,
        ITicketRepository ticketRepository,
        IMapper<Ticket, TicketDTO> ticketMapper)
    {
        this.posRepository = posRepository;
        this.ticketMapper = ticketMapper;
        this.ticketRepository = ticketRepository;
        this.userRepository = userRepository;
    }

    protected override AbstractMessage Process(CreateNewTicketForLocationRequest request)
    {
        var location = new TicketLocation(request.Location.SaleCenterId,
            request.Location.SaleCenterName, request.Location.SaleLocationName,
            request.Location.AskForTableCompanions, request.Location.AskForFriendlyName, request.Location.StartTakeOutOrderOnOpenTicket);
        // Both the sender's POS id and user id must be present.
        var pos = posRepository.FindById(request.Sender.PosId!.Value);
        var user = userRepository.FindById(request.Sender.UserId!.Value);

        var ticket = ticketRepository.CreateNewTicket(location, user, pos);
        // The ticket is claimed before mapping, so the DTO is built from the ticket after the
        // creating user has claimed it.
        ticket.ClaimedBy(user);

        return new CreateNewTicketForLocationResponse
        {
            Ticket = ticketMapper.Map(ticket)
        };
    }
}
