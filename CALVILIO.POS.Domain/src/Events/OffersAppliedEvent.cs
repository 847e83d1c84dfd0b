using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the offers of a ticket have been applied, with the lines split off by them.
    /// </summary>
    public class OffersAppliedEvent : DomainEvent
    {
        public OffersAppliedEvent(Ticket ticket, IEnumerable<SplittedLine> splittedLines)
        {
            this.Ticket = ticket;
            this.SplittedLines = splittedLines;
        }

        public Ticket Ticket { get; private set; }
        public IEnumerable<SplittedLine> SplittedLines { get; private set; }
    }
}
