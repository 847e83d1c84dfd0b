/*
 * Gathers, for one applied offer, the ticket lines it touched with the discount rate and cash
 * discount each got; DistributeCashDiscountBetweenLinesToReachExpectedPrice fills one and passes
 * it to the ticket.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Ordering;
namespace CALVILIO.POS.Domain.Offers
{
    public class OfferApplication
    {
        public OfferApplication(AppliedOffer appliedOffer)
        {
            this.appliedOffer = appliedOffer;
            affectedLines = new List<OfferApplicationLine>();
        }
        public int OfferId { get { return appliedOffer.Id; } }
        public AppliedOffer AppliedOffer { get { return appliedOffer; } }
        public IEnumerable<OfferApplicationLine> AffectedLines { get { return affectedLines.AsEnumerable(); } }
        /// <summary>
        /// Returns the same instance so additions can be chained; lines keep the order they were
        /// added in.
        /// </summary>
        public OfferApplication AddAffectedLine(TicketLine line, decimal discountRate, decimal cashDiscount)
        {
            affectedLines.Add(new OfferApplicationLine(line, discountRate, cashDiscount));
            return this;
        }
        private readonly AppliedOffer appliedOffer;
        private readonly IList<OfferApplicationLine> affectedLines;
    }
}
