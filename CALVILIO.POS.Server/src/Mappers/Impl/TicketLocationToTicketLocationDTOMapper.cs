/*
 * Copies a TicketLocation's sale center id and name, its sale location name and its three
 * behaviour flags into a TicketLocationDTO. TicketLocationDTOToTicketLocationMapper does the
 * reverse, so a field added on one side must also be added on the other to survive a round trip.
 */
using System.Web;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class TicketLocationToTicketLocationDTOMapper : IMapper<TicketLocation, TicketLocationDTO>
    {
        public TicketLocationDTO Map(TicketLocation source)
        {
            return new TicketLocationDTO
                       {
                           SaleCenterId = source.SaleCenterId,
                           SaleCenterName = source.SaleCenterName,
                           SaleLocationName = source.SaleLocationName,
                           AskForTableCompanions = source.AskForTableCompanions,
                           AskForFriendlyName = source.AskForFriendlyName,
                           StartTakeOutOrderOnOpenTicket = source.StartTakeOutOrderOnOpenTicket
                       };
        }
    }
}
