/*
 * Returns one payment of a ticket, read without modification, converted to a payment DTO by the
 * injected mapper.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetTicketPaymentHandler : AbstractMessageHandler<GetTicketPaymentRequest>
{
    private readonly ITicketRepository ticketRepository;
    private readonly IMapper<DocumentPayment, PaymentDTO> mapper;

    public GetTicketPaymentHandler(
        ITicketRepository ticketRepository,
        IMapper<DocumentPayment, PaymentDTO> mapper)
    {
        this.ticketRepository = ticketRepository;
        this.mapper = mapper;
    }

    /// <summary>
    /// Single throws InvalidOperationException when no payment on the ticket has the requested id,
    /// or when more than one does. So a wrong payment id fails the whole request instead of
    /// yielding an empty payment.
    /// </summary>
    public override AbstractMessage Handle(GetTicketPaymentRequest message)
    {
        var ticket = ticketRepository.GetForReadOnly(message.TicketId);
        return new GetTicketPaymentResponse
        {
            Payment = mapper.Map(ticket.Payments.Single(x => x.Id == message.DocumentPaymentId))
        };
    }
}
