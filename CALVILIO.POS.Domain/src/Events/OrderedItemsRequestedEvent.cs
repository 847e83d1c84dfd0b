/*
 * Carries the data of an ordered-items request: the prepared tickets, the point of sale and user
 * behind the request, and the request mode. All of these are fixed at construction.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class OrderedItemsRequestedEvent : DomainEvent
    {
        /// <summary>
        /// The sequence is kept as passed, not copied into a list, so a lazily built sequence is
        /// evaluated again each time a handler enumerates it.
        /// </summary>
        private readonly IEnumerable<PreparedTicket> preparedTickets;
        private readonly PosBase pos;
        private readonly User user;
        private readonly RequestOrderedItemsMode mode;

        public OrderedItemsRequestedEvent(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, RequestOrderedItemsMode mode)
        {
            this.preparedTickets = preparedTickets;
            this.pos = pos;
            this.user = user;
            this.mode = mode;
        }

        public IEnumerable<PreparedTicket> PreparedTickets
        {
            get { return preparedTickets; }
        }

        public PosBase Pos
        {
            get { return pos; }
        }

        public User User
        {
            get { return user; }
        }

        public RequestOrderedItemsMode Mode
        {
            get { return mode; }
        }
    }
}
