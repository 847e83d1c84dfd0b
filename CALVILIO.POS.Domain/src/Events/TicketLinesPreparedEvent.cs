/*
 * Reports ticket lines prepared, grouped into PreparedTickets, with the POS, the user and a
 * repeated-order flag; its constructor checks the lines first.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using DBC = CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Events
{
    public class TicketLinesPreparedEvent : DomainEvent
    {
        private readonly IEnumerable<PreparedTicket> preparedTickets;
        private readonly PosBase pos;
        private readonly User user;
        private readonly bool isRepeatedOrder;

        public TicketLinesPreparedEvent(IEnumerable<PreparedTicket> preparedTickets, PosBase pos, User user, bool isRepeatedOrder)
        {
            // Lazy flattening of all lines; each check below runs it again.
            var preparedLines = preparedTickets.SelectMany(x => x.PreparedLines);

            // One New line among many fails this; an empty set passes, since All is true on no
            // elements.
            DBC.Check.Require(preparedLines.All(x => x.Status != CALVILIO.POS.Common.Ordering.TicketLineStatus.New), "Sólo se pueden preparar líneas que han sido enviadas a cocina");

            DBC.Check.Require(preparedLines.All(x => x.PreparationTypes.Any()), "No se pueden preparar líneas que no tienen preparación");

            // Stored without materialising, so PreparedTickets re-enumerates the caller's source.
            this.preparedTickets = preparedTickets;
            this.pos = pos;
            this.user = user;
            this.isRepeatedOrder = isRepeatedOrder;
        }

        public IEnumerable<PreparedTicket> PreparedTickets => preparedTickets;
        public PosBase Pos => pos;
        public User User => user;
        public bool IsRepeatedOrder => isRepeatedOrder;
    }
}
