/*
 * Builds the edition DTO for an appointment. The customer and the location go through injected
 * mappers, every AppointmentStatus value is offered as a choice, and ExistingLocations lists every
 * sale location of every sale center the repository returns. Each Map call queries all sale
 * centers again, so the list reflects the repository at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using Res = CALVILIO.POS.Common.Localization.Res;
using Localize = CALVILIO.POS.Common.Localization.Localize;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class AppointmentToAppointmentForEditionDTOMapper : IMapper<Appointment, AppointmentForEditionDTO>
    {
        private readonly IMapper<BuyerCustomer, CustomerDetailsDTO> buyerCustomerMapper;
        private readonly IMapper<TicketLocation, TicketLocationDTO> ticketLocationMapper;
        private readonly ISaleCenterRepository saleCenterRepository;

        public AppointmentToAppointmentForEditionDTOMapper(
            IMapper<BuyerCustomer, CustomerDetailsDTO> buyerCustomerMapper, 
            IMapper<TicketLocation, TicketLocationDTO> ticketLocationMapper, 
            ISaleCenterRepository saleCenterRepository
        )
        {
            this.buyerCustomerMapper = buyerCustomerMapper;
            this.ticketLocationMapper = ticketLocationMapper;
            this.saleCenterRepository = saleCenterRepository;
        }

        public AppointmentForEditionDTO Map(Appointment source)
        {
            // Flattens the centers into one list in repository and location order; for example,
            // two centers with 3 and 2 locations give 5 entries.
            var existingLocations = saleCenterRepository.FindAll().SelectMany(GetTicketLocations).ToArray();
            return new AppointmentForEditionDTO
                       {
                           Customer = buyerCustomerMapper.Map(source.Customer),
                           Date = source.Date,
                           Id = source.Id,
                           Notes = source.Notes,
                           Status = source.Status,
                           ExistingStatuses = ((AppointmentStatus[])Enum.GetValues(typeof(AppointmentStatus))).ToArray(),
                           Guests = source.Guests,
                           ExistingLocations = existingLocations,
                           Location = source.Location != null ? ticketLocationMapper.Map(source.Location) : new TicketLocationDTO()
                       };
        }

        /// <summary>
        /// Produces one DTO per location of the center. Each entry repeats the center's id, name
        /// and two prompt flags; only the location name differs.
        /// </summary>
        private IEnumerable<TicketLocationDTO> GetTicketLocations(SaleCenter saleCenter)
        {
            return saleCenter.Locations.Select(saleLocation => new TicketLocationDTO
                                                                   {
                                                                       SaleCenterId = saleCenter.Id,
                                                                       SaleCenterName = saleCenter.Name,
                                                                       AskForTableCompanions = saleCenter.AskForTableCompanions,
                                                                       AskForFriendlyName = saleCenter.AskForFriendlyName,
                                                                       SaleLocationName = saleLocation.Name
                                                                   });
        }
    }
}
