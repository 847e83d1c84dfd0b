/*
 * Decides which ticket lines a kitchen display will show, starts cooking the ones that qualify,
 * and clears pending preparations when the system day closes. When lines are prepared, each
 * ticket's lines are first marked valid for the display and then passed to the shared cooking
 * step. That step takes only marked lines, so the marking must come first. A later request for
 * ordered items reuses the same cooking step with a different preparation-order flag. Display data
 * is re-read from the repository once for each ticket; the listener keeps no state between calls.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.EventListeners
{
    public class KitchenDisplayListener :
        IDomainEventListener<TicketLinesPreparedEvent>,
        IDomainEventListener<OrderedItemsRequestedEvent>,
        IDomainEventListener<SystemDayClosedEvent>
    {
        private readonly IKitchenDisplayRepository kdsRepository;
        private readonly IPreparationDAO dao;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public KitchenDisplayListener(IKitchenDisplayRepository kdsRepository, IPreparationDAO dao, IObjectPersister<ServerSettings> settingsStore)
        {
            this.kdsRepository = kdsRepository;
            this.dao = dao;
            this.settingsStore = settingsStore;
        }

        public void Notify(TicketLinesPreparedEvent args)
        {
            // Repeated orders are neither marked nor started, so their lines stay as they were.
            if (args.IsRepeatedOrder)
                return;

            args.PreparedTickets.ToList().ForEach(MarkLinesAsValidForKds);
            // The flag chosen here makes cooking start at preparation time only for preparation
            // orders that ask for it.
            StartCookingIfNeeded(args.PreparedTickets, order => order.OnPendingPreparationStartCooking);
        }

        public void Notify(SystemDayClosedEvent args)
        {
            var settings = this.settingsStore.Load();
            bool useInternalKitchenDisplayModule = !settings.EnableHttpKitchenDisplayModule;
            bool completePendingPreparationsInSystemCloseOut = args.Workplace.CompletePendingPreparationsInSystemCloseOut;

            // Pending items are served when the internal display module is in use or the workplace
            // asks for it. If the HTTP module is enabled and the workplace flag is off, they are
            // left open.
            if (useInternalKitchenDisplayModule || completePendingPreparationsInSystemCloseOut)
                dao.ServeAllPendingPreparationItems();
        }
        
        /// <summary>
        /// Types and orders are collected separately from all displays that serve the ticket's sale
        /// center. A line can therefore match on a type from one display and an order from another.
        /// Example: a display serving sale center 1 shows type Grill with order First. A line on a
        /// sale-center-1 ticket with types {Grill, Cold} and order First is marked.
        /// </summary>
        private void MarkLinesAsValidForKds(PreparedTicket preparedTicket)
        {
            IList<KitchenDisplay> kitchenDisplays = kdsRepository.FindAll();
            IEnumerable<PreparationType> allPreparationTypesToShow = GetAllPreparationTypesToShow(kitchenDisplays, preparedTicket.Ticket);
            IEnumerable<PreparationOrder> allPreparationOrdersToShow = GetAllPreparationOrdersToShow(kitchenDisplays, preparedTicket.Ticket);

            preparedTicket.PreparedLines
                .Where(line =>
                    line.PreparationTypes.Intersect(allPreparationTypesToShow).Any() &&
                    allPreparationOrdersToShow.Contains(line.PreparationOrder))
                .Each(line => line.GetLine().IsValidForKds = true);
        }

        private IEnumerable<PreparationType> GetAllPreparationTypesToShow(IEnumerable<KitchenDisplay> kitchenDisplays, Ticket ticket)
        {
            // ToArray materialises the result so the Intersect and Contains calls in the caller do
            // not re-run the filter for every line.
            return kitchenDisplays
                .Where(x => x.SaleCenters.Any(sc => sc.Id == ticket.Location.SaleCenterId))
                .SelectMany(x => x.PreparationTypes)
                .ToArray();
        }

        private IEnumerable<PreparationOrder> GetAllPreparationOrdersToShow(IEnumerable<KitchenDisplay> kitchenDisplays, Ticket ticket)
        {
            return kitchenDisplays
                .Where(x => x.SaleCenters.Any(sc => sc.Id == ticket.Location.SaleCenterId))
                .SelectMany(x => x.PreparationOrders)
                .ToArray();
        }

        public void Notify(OrderedItemsRequestedEvent args)
        {
            StartCookingIfNeeded(args.PreparedTickets, order => order.OnRequestedStartPreparation);
        }

        /// <summary>
        /// Lines pass only if they were marked for the display, satisfy the given flag on their
        /// preparation order, and are still PendingPreparation. StartCooking is called for every
        /// ticket, even one with no lines left. The line query stays deferred until StartCooking
        /// enumerates it.
        /// </summary>
        private void StartCookingIfNeeded(IEnumerable<PreparedTicket> preparedTickets, System.Func<PreparationOrder, bool> isValidForStartCooking)
        {
            preparedTickets
                    .Select(preparedTicket => new
                    {
                        preparedTicket.Ticket,
                        Lines = preparedTicket
                        .PreparedLines.Select(x => x.GetLine())
                        .Where(x => x.IsValidForKds)
                        .Where(x => isValidForStartCooking(x.PreparationOrder))
                        .Where(x => x.Status == TicketLineStatus.PendingPreparation)
                    })
                    .Each(x => x.Ticket.StartCooking(x.Lines));
        }
    }
}
