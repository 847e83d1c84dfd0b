using System.Collections.Generic;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a ticket's lines are translated to a price list. Carries the price list, the ticket and the translated lines.
    /// </summary>
    public class PriceListTranslationAppliedEvent : DomainEvent
    {
        public PriceListTranslationAppliedEvent(PriceList priceList, Ticket ticket, IEnumerable<TicketLine> translatedLines)
        {
            this.PriceList = priceList;
            this.Ticket = ticket;
            this.TranslatedLines = translatedLines;
        }

        public PriceList PriceList { get; private set; }
        public Ticket Ticket { get; private set; }
        public IEnumerable<TicketLine> TranslatedLines { get; private set; }
    }
}
