/*
 * Rebuilds a TicketLocation from its DTO by passing the six DTO fields to the constructor by
 * position, so their order must match the constructor's parameters.
 */
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TicketLocationDTOToTicketLocationMapper : IMapper<TicketLocationDTO, TicketLocation>
    {
        public TicketLocation Map(TicketLocationDTO location)
        {
            return new TicketLocation(location.SaleCenterId, location.SaleCenterName, location.SaleLocationName, location.AskForTableCompanions, location.AskForFriendlyName, location.StartTakeOutOrderOnOpenTicket);
        }
    }
}
