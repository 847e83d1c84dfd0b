/*
 * Builds the floor status shown to a POS: the sale centers valid for its group and the group's
 * maps. Each sale center carries one entry per location summarising the open tickets there.
 * GetStatus loads all open tickets once and hands them to GetStatusOf, which matches them to each
 * location by sale center id and location name. For every location it derives amounts, table
 * companions, presentation and preparation flags and a display name. It also flags inactivity,
 * using the last audit event of each ticket.
 */
using System.Text.RegularExpressions;
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class RestaurantStatusService : IRestaurantStatusService
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly ITicketRepository ticketRepository;
        private readonly IMapDAO mapDao;
        private readonly IMapper<Style, StyleDTO> styleMapper;
        private readonly IMapper<TicketLocation, TicketLocationDTO> locationMapper;
        private readonly IAuditEventDAO auditEventDAO;

        public RestaurantStatusService(ITicketRepository ticketRepository, 
            IMapper<Style, StyleDTO> styleMapper, 
            IMapper<TicketLocation, TicketLocationDTO> locationMapper,
            ISaleCenterRepository saleCenterRepository, 
            IMapDAO mapDao, 
            IAuditEventDAO auditEventDAO)
        {
            this.ticketRepository = ticketRepository;
            this.mapDao = mapDao;
            this.auditEventDAO = auditEventDAO;
            this.saleCenterRepository = saleCenterRepository;
            this.locationMapper = locationMapper;
            this.styleMapper = styleMapper;
        }

        public RestaurantStatusDTO GetStatus(PosBase pos)
        {
            // Priority sets the order, and Id breaks ties so that centers with equal priority keep
            // a stable order.
            var saleCenters = saleCenterRepository 
                .FindAll()
                .Where(x => x.IsValidForPosGroup(pos.Group.Id))
                .OrderBy(x => x.Priority)
                .ThenBy(x => x.Id);
            // This list is fetched once and shared by every sale center, so there is no ticket
            // query per location.
            var allOpenedTickets = this.ticketRepository.FindOpened();

            var status = new RestaurantStatusDTO
            {
                SaleCenters = saleCenters.Select(s=>GetStatusOf(s, allOpenedTickets)).ToArray(),
                Maps = mapDao.GetAll(pos.Group.Id)
            };

            return status;
        }
        
        public SaleCenterStatusDTO GetStatusOf(SaleCenter saleCenter, IEnumerable<OpenTicket> allOpenedTickets)
        {
            var locationsStatus = new List<SaleLocationStatusDTO>();
            
            foreach (var location in saleCenter.Locations)
            {
                var currentLocation = location;
                // The filter is deferred, so each Sum, Any and First below enumerates
                // allOpenedTickets again.
                var openedTicketsInLocation = allOpenedTickets.Where(t => t.SaleCenterId == saleCenter.Id && t.SaleLocationName == currentLocation.Name);
                var priceAmount = openedTicketsInLocation.Sum(ticket => ticket.NetAmount);
                // The pending sum is negated, so tickets with 12.50 pending show as -12.50.
                var pendingAmount = -1m * openedTicketsInLocation.Sum(ticket => ticket.PendingAmount);
                var hasOpenedTickets = openedTicketsInLocation.Any();
                // The opener is taken from the first matching ticket in source order, and is an
                // empty string when the location has no tickets.
                var openerUserName = hasOpenedTickets ? openedTicketsInLocation.First().OpenerUser : "";

                // Consumption mode shows the net total and any other mode shows the negated
                // pending sum. TableCompanions is null for an empty location and 0 when tickets
                // exist but none records companions. IsInactive short-circuits, so audit events
                // are only read when inactivity is enabled and the location has tickets.
                locationsStatus.Add(new SaleLocationStatusDTO
                {
                    DisplayName = GetDisplayName(location, openedTicketsInLocation.Select(x => x.FriendlyName)),
                    Amount = saleCenter.LocationButtonAmountMode == LocationButtonAmountMode.Consumption ? priceAmount : pendingAmount,
                    HasOpenedTickets = hasOpenedTickets,
                    AmountMode = saleCenter.LocationButtonAmountMode,
                    OpenerUserName = openerUserName,
                    TableCompanions = hasOpenedTickets ? openedTicketsInLocation
                            .Where(x => x.TableCompanions.HasValue)
                            .Sum(x => x.TableCompanions.Value) : (int?)null,
                    TicketHasBeenPresented = openedTicketsInLocation.Any(x => x.PrintCount > 0),
                    TicketHasBeenPrepared = openedTicketsInLocation.Any(x=>x.PreparationsReady),
                    IsInactive = saleCenter.InactivityConfiguration.Enabled && openedTicketsInLocation.Any() && IsInactive(saleCenter, openedTicketsInLocation.Select(t => t.GlobalId), auditEventDAO),
                    TicketLocation = locationMapper.Map(new TicketLocation(saleCenter.Id, saleCenter.Name, location.Name, saleCenter.AskForTableCompanions, saleCenter.AskForFriendlyName, saleCenter.StartTakeOutOrderOnOpenTicket))
                });
            }

            return new SaleCenterStatusDTO
            {
                Id = saleCenter.Id,
                Style = styleMapper.Map(saleCenter.Style),
                SaleLocations = locationsStatus.ToArray(),
                AskForTableCompanions = saleCenter.AskForTableCompanions,
                AskForFriendlyName = saleCenter.AskForFriendlyName,
                PriceList = new PriceListDTO
                    {
                        Id = saleCenter.PriceList.Id,
                        Name = saleCenter.PriceList.Name,
                        IsDefault = saleCenter.IsCurrentPriceListTheDefaultPriceList 
                    }
            };
        }

        private static bool IsInactive(SaleCenter saleCenter, IEnumerable<Guid> ticketGlobalIds, IAuditEventDAO auditEventDAO)
        {
            // A location counts as inactive as soon as any one of its tickets is inactive.
            return ticketGlobalIds.Any(globalId => IsInactive(saleCenter, auditEventDAO, globalId));

        }

        public static bool IsInactive(SaleCenter saleCenter, IAuditEventDAO auditEventDAO, Guid globalId)
        {
            // A ticket with no audit event gets DateTime.MaxValue, which makes the elapsed time
            // negative, so it is never inactive. With a limit of 30 minutes, a last event 45
            // minutes ago gives 45 > 30, so the ticket is inactive.
            var lastAuditDate = auditEventDAO.FindLastForTicket(globalId)?.Time ?? DateTime.MaxValue;
            return SystemTime.Now().Subtract(lastAuditDate).TotalMinutes > saleCenter.InactivityConfiguration.Minutes;
        }

        public static string GetDisplayName(SaleLocation saleLocation, IEnumerable<string> friendlyNames)
        {
            // Friendly names that are empty or look auto-assigned are dropped, and the remaining
            // duplicates are merged with the default case-sensitive comparison.
            var candidates = friendlyNames
                .Where(IsManuallyAssignedFriendlyName)
                .Distinct()
                .ToArray();
            
            // Only a single distinct manual name replaces the location name. For example, "Smith",
            // "12", "Smith" gives "Smith", while "Smith", "Lee" or no names gives the location
            // name.
            if (candidates.Length != 1)
            {
                return saleLocation.Name;
            }
            return candidates[0];
        }

        private static bool IsManuallyAssignedFriendlyName(string friendlyName)
        {
            // Only one or two digits count as auto-assigned, so "7" and "12" are dropped but "123"
            // is kept as a manual name.
            var isAutoAssigned = string.IsNullOrEmpty(friendlyName) || Regex.IsMatch(friendlyName, @"^\d{1,2}$");
            return !isAutoAssigned;
        }
    }
}
