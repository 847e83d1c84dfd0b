using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when lines of a ticket are grouped into menus, with the lines included and the lines split off.
    /// </summary>
    public class MenuCompletedEvent : DomainEvent
    {
        public MenuCompletedEvent(Ticket ticket, IEnumerable<TicketLine> linesIncludedInMenus, IEnumerable<SplittedLine> splittedLines)
        {
            this.Ticket = ticket;
            this.LinesIncludedInMenus = linesIncludedInMenus;
            this.SplittedLines = splittedLines;
        }

        public Ticket Ticket { get; private set; }
        public IEnumerable<TicketLine> LinesIncludedInMenus { get; private set; }
        public IEnumerable<SplittedLine> SplittedLines { get; private set; }
    }
}
