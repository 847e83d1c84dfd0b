/*
 * Applies a direct discount, either a rate or a cash amount, to ticket lines whose sale format is
 * in a configured set and which the candidate selection picks for the schedule. Apply chooses
 * between two paths: a single pass over all candidate units, or repeated batches of
 * requiredQuantity units, each split out of the ticket's lines and discounted as a group. Both
 * paths build an OfferApplication and hand it to the ticket, except cash batches, where the ticket
 * spreads the cash over the lines. Any split lines are reported in an ApplyOfferResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Offers
{
    public class DiscountStrategy : Entity<DiscountStrategy>, IOfferStrategy
    {
        /// <summary>
        /// Kept as a set, so duplicate ids passed to the constructor collapse; SaleFormatIds and
        /// each candidate query copy it into a fresh array.
        /// </summary>
        private readonly ISet<int> saleFormatIds;
        /// <summary>
        /// In Rate mode this is a fraction in (0, 1], for example 0.2 for 20% off; in Cash mode it
        /// is an amount of money with no range check.
        /// </summary>
        private readonly decimal discountRateOrCash;
        private readonly DiscountMode discountMode;
        private readonly decimal requiredQuantity;
        private readonly DiscountStrategyApplyBy applyBy;
        private readonly OfferCandidates targetSelection;

        protected DiscountStrategy()
        {
        }

        public DiscountStrategy(int[] saleFormatIds, decimal requiredQuantity, decimal discountRateOrCash, DiscountMode discountMode, DiscountStrategyApplyBy applyBy, OfferCandidates targetSelection)
        {
            Check.Require(saleFormatIds != null && saleFormatIds.Length > 0, "saleFormatIds.Length > 0");
            Check.Require(discountMode == DiscountMode.Cash || (discountRateOrCash > 0 && discountRateOrCash <= 1), "discountRate > 0 && discountRate < 1");
            Check.Require(requiredQuantity >= 0, "La cantidad requerida debe ser >= 0");

            this.saleFormatIds = new HashSet<int>(saleFormatIds);
            this.discountRateOrCash = discountRateOrCash;
            this.discountMode = discountMode;
            this.requiredQuantity = requiredQuantity;
            this.applyBy = applyBy;
            this.targetSelection = targetSelection;
        }

        public virtual decimal DiscountRateOrCash
        {
            get { return discountRateOrCash; }
        }

        public virtual DiscountMode DiscountMode
        {
            get { return discountMode; }
        }

        public virtual decimal RequiredQuantity
        {
            get { return requiredQuantity; }
        }

        public virtual int[] SaleFormatIds
        {
            get { return saleFormatIds.ToArray(); }
        }

        public virtual DiscountStrategyApplyBy ApplyBy
        {
            get { return applyBy; }
        }

        public virtual OfferType Type
        {
            get { return OfferType.DirectDiscount; }
        }

        public virtual OfferCandidates TargetSelection
        {
            get { return targetSelection; }
        }

        public virtual ApplyOfferResult Apply(Schedule schedule, Ticket ticket, AppliedOffer appliedOffer, int maxApplications = int.MaxValue, bool applyOfferOnFrozenTickets = true)
        {
            // With a required quantity of 0 the batch path would take no lines per pass, so it
            // goes the per-unit way whatever ApplyBy says.
            if (requiredQuantity == 0 || ApplyBy == DiscountStrategyApplyBy.Units)
            {
                return ApplyDiscountToAllUnits(ticket, schedule, appliedOffer, maxApplications, applyOfferOnFrozenTickets);
            }

            return ApplyDiscountByBatches(ticket, schedule, appliedOffer, maxApplications, applyOfferOnFrozenTickets);
        }

        private ApplyOfferResult ApplyDiscountByBatches(Ticket ticket, Schedule schedule, AppliedOffer appliedOffer, int maxApplications, bool applyOfferOnFrozenTickets)
        {
            var splittedLines = new List<SplittedLine>();
            // Each pass queries the candidates again. The loop stops once fewer than
            // requiredQuantity candidate units remain, or after maxApplications passes.
            while (CanApplyDiscount(ticket, schedule) && maxApplications > 0)
            {
                maxApplications--;

                // Takes lines in candidate order until their quantities reach requiredQuantity,
                // before the split step. The last line may overshoot: quantities 2 and 2 for a
                // requirement of 3 take both lines, totalling 4.
                var lines = ticket.Lines.GetCandidateLines(schedule, saleFormatIds.ToArray(), targetSelection).TakeUntilTotalQuantityIsGreaterThan(requiredQuantity).ToArray();

                splittedLines.AddRange(ticket.SplitLinesToApplyOfferIfNeeded(lines, requiredQuantity));

                ApplyDiscountByGroups(ticket, lines, appliedOffer, applyOfferOnFrozenTickets);
            }

            return new ApplyOfferResult(splittedLines.ToArray());
        }

        private ApplyOfferResult ApplyDiscountToAllUnits(Ticket ticket, Schedule schedule, AppliedOffer appliedOffer, int maxApplications, bool applyOfferOnFrozenTickets)
        {
            // This path applies at most once, because maxApplications only has to be positive. No
            // lines are split, so the result is always empty.
            var lines = ticket.Lines.GetCandidateLines(schedule, saleFormatIds.ToArray(), targetSelection);

            if (!lines.Any())
            {
                return new ApplyOfferResult(new SplittedLine[0]);
            }

            // For example, a requirement of 3 with candidate quantities 1 and 2 sums to 3 and
            // qualifies; a single line of 2 does not.
            var applicableQuantity = lines.Sum(l => l.Quantity);

            if (applicableQuantity >= requiredQuantity && maxApplications > 0)
            {
                ApplyDiscountByUnits(ticket, lines, appliedOffer, applyOfferOnFrozenTickets);
            }

            return new ApplyOfferResult(new SplittedLine[0]);
        }

        private bool CanApplyDiscount(Ticket ticket, Schedule schedule)
        {
            return ticket.Lines.GetCandidateLines(schedule, saleFormatIds.ToArray(), targetSelection).Sum(x => x.Quantity) >= requiredQuantity;
        }

        private void ApplyDiscountByGroups(Ticket ticket, TicketLine[] lines, AppliedOffer appliedOffer, bool applyOfferOnFrozenTickets)
        {
            if (DiscountMode == DiscountMode.Rate)
            {
                ApplyDiscountRateByGroups(ticket, lines, appliedOffer, applyOfferOnFrozenTickets);
                return;
            }

            ApplyCashDiscountByGroups(ticket, lines, appliedOffer);
        }

        private void ApplyCashDiscountByGroups(Ticket ticket, TicketLine[] lines, AppliedOffer appliedOffer)
        {
            // The group's new total is its current total minus the cash, floored at zero. Lines
            // totalling 15 with cash 5 must reach 10; with cash 20 they must reach 0.
            var expectedTotal = Math.Max(lines.Sum(x => x.TotalAmount) - discountRateOrCash, 0);

            ticket.DistributeCashDiscountBetweenLinesToReachExpectedPrice(lines, appliedOffer, expectedTotal);
        }

        private void ApplyDiscountRateByGroups(Ticket ticket, TicketLine[] lines, AppliedOffer appliedOffer, bool applyOfferOnFrozenTickets)
        {
            // All lines of the batch share one OfferApplication, each at the same rate and with no
            // cash, and the ticket applies them together.
            var offerApplication = new OfferApplication(appliedOffer);

            foreach (var line in lines)
            {
                offerApplication.AddAffectedLine(line, discountRateOrCash, 0);
            }

            ticket.ApplyOffer(offerApplication, applyOfferOnFrozenTickets);
        }

        private void ApplyDiscountByUnits(Ticket ticket, IEnumerable<TicketLine> lines, AppliedOffer appliedOffer, bool applyOfferOnFrozenTickets)
        {
            var offerApplication = new OfferApplication(appliedOffer);

            foreach (var line in lines)
            {
                // Exactly one of the two amounts is non-zero, chosen by the mode.
                var percentage = (DiscountMode == DiscountMode.Rate) ? discountRateOrCash : 0;

                // Per-unit cash is multiplied by the quantity, then capped at the line total.
                // Example: cash 2, quantity 3, total 9: min(6, 9) = 6 comes off.
                var cashToDrop = (DiscountMode == DiscountMode.Cash)
                                     ? Math.Min(line.Quantity * discountRateOrCash, line.TotalAmount)
                                     : 0;

                offerApplication.AddAffectedLine(line, percentage, cashToDrop);
            }

            ticket.ApplyOffer(offerApplication, applyOfferOnFrozenTickets);
        }

        public override string ToString()
        {
            return string.Format("Promoción Descuento/{0}", Id);
        }
    }
}
