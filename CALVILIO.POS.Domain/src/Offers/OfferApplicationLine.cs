/*
 * Holds one affected ticket line with the discount rate and cash discount an offer gave it; every
 * value is set in the constructor and cannot change afterwards.
 */
using CALVILIO.POS.Domain.Ordering;
namespace CALVILIO.POS.Domain.Offers
{
    public class OfferApplicationLine
    {
        public OfferApplicationLine(TicketLine ticketLine, decimal discountRate, decimal cashDiscount)
        {
            this.ticketLine = ticketLine;
            this.discountRate = discountRate;
            this.cashDiscount = cashDiscount;
        }
        public TicketLine TicketLine { get { return ticketLine; } }
        public decimal DiscountRate { get { return discountRate; } }
        public decimal CashDiscount { get { return cashDiscount; } }
        private readonly TicketLine ticketLine;
        private readonly decimal discountRate;
        private readonly decimal cashDiscount;
    }
}
