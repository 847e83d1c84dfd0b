using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// The lines of one ticket that are sent to the kitchen together. The lines are copied, so
    /// later changes to the source sequence have no effect.
    /// </summary>
    public class PreparedTicket
    {
        private readonly Ticket ticket;
        private readonly PreparedLine[] preparedLines;

        public PreparedTicket(Ticket ticket, IEnumerable<PreparedLine> preparedLines)
        {
            Check.Require(ticket != null, "El ticket no puede ser nulo");
            Check.Require(preparedLines != null, "Las líneas preparadas no pueden ser nulas");
            this.ticket = ticket;
            this.preparedLines = preparedLines.ToArray();
        }

        public Ticket Ticket => ticket;
        public IEnumerable<PreparedLine> PreparedLines => preparedLines;
    }
}
