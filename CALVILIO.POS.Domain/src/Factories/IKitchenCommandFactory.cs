/*
 * Produces kitchen commands for a POS and user: preparation orders, including repeated ones,
 * cancellations, requests for ordered items, notices that a ticket moved to another one, and a
 * preparation summary.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Factories
{
    public interface IKitchenCommandFactory
    {
        IEnumerable<IKitchenCommand> CreatePreparation(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, bool isRepeatedOrder);
        IEnumerable<IKitchenCommand> CreateCancellation(PreparedTicket preparedTicket, PosBase pos, User user);
        /// <summary>
        /// The mode selects whether the request covers the selected courses or all courses.
        /// </summary>
        IEnumerable<IKitchenCommand> CreateOrderedItemsRequest(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, RequestOrderedItemsMode mode);
        IEnumerable<IKitchenCommand> CreateTicketMovedNotification(Ticket originTicket, Ticket targetTicket, PosBase pos, User user);
        /// <summary>
        /// Unlike the other methods, this one returns a single command rather than a sequence.
        /// </summary>
        IKitchenCommand CreatePreparationSummary(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user);
    }
}
