/*
 * Returns the delivery-note draft of a ticket, or a default draft when none is stored. Process
 * looks up both the stored draft and the ticket by the same ticket id. A stored draft has its
 * notes, serial number and delivery address mapped as they are. The default has empty notes, an
 * empty serial number, and the customer's address when the ticket has a customer.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets;

public class GetDeliveryNoteDraftHandler : AutoCommitMessageHandler<GetDeliveryNoteDraftRequest>
{
    private readonly IDeliveryNoteDraftRepository draftRepository;
    private readonly IMapper<SerialNumber, SerialNumberDTO> serialMapper;
    private readonly IMapper<Address, AddressDTO> addressMapper;
    private readonly ITicketRepository ticketRepository;

    public GetDeliveryNoteDraftHandler(
        IDeliveryNoteDraftRepository draftRepository,
        IMapper<SerialNumber, SerialNumberDTO> serialMapper,
        IMapper<Address, AddressDTO> addressMapper,
        ITicketRepository ticketRepository)
    {
        this.draftRepository = draftRepository;
        this.serialMapper = serialMapper;
        this.addressMapper = addressMapper;
        this.ticketRepository = ticketRepository;
    }

    protected override AbstractMessage Process(GetDeliveryNoteDraftRequest request)
    {
        DeliveryNoteDraft draft = draftRepository.FindByTicketId(request.TicketId);
        Ticket ticket = ticketRepository.GetForReadOnly(request.TicketId);
        // The response always carries a non-null draft; in the default branch a ticket without a
        // customer gets a new empty AddressDTO.
        return new GetDeliveryNoteDraftResponse
        {
            Draft = draft != null
                ? new DeliveryNoteDraftDTO
                {
                    Notes = draft.Notes,
                    SerialNumber = serialMapper.Map(draft.SerialNumber),
                    DeliveryAddress = addressMapper.Map(draft.DeliveryAddress)
                }
                : new DeliveryNoteDraftDTO
                {
                    Notes = "",
                    SerialNumber = new SerialNumberDTO(),
                    DeliveryAddress = ticket.Customer != null? addressMapper.Map(ticket.Customer.Address) : new AddressDTO(),
                }
        };
    }
}
