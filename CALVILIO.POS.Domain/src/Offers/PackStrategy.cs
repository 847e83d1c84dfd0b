/*
 * Implements a pack offer. Each time a ticket holds the required quantity of source sale formats,
 * up to a maximum quantity of target sale formats is discounted by a rate or by a cash amount per
 * unit. Apply loops while CanApplyPack finds room for another pack and maxApplications allows.
 * Each pass picks source lines, splits lines to fit the quantities, picks targets from the
 * remaining lines and registers an OfferApplication on the ticket. The lines split across all
 * passes are returned.
 */
using System.Linq;
using System.Collections.Generic;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Offers {
	public class PackStrategy : Entity<PackStrategy>, IOfferStrategy
    {
		protected PackStrategy() { }

		/// <summary>
		/// All quantities and the discount must be positive, and both ID lists non-empty. The IDs
		/// are copied into sets, so duplicates collapse. The type is always set to Custom.
		/// </summary>
		public PackStrategy(int[] sourceSaleFormatIds, decimal requiredSourceQuantity, int[] targetSaleFormatIds, decimal maxTargetQuantity, decimal targetDiscountRateOrCash, DiscountMode discountMode, OfferCandidates targetSelection)
		{
			Check.Require(sourceSaleFormatIds != null && sourceSaleFormatIds.Length > 0, "sourceProductIds != null && sourceProducts.Length > 0");
			Check.Require(requiredSourceQuantity > 0, "requiredSourceQuantity > 0");

			Check.Require(targetSaleFormatIds != null && targetSaleFormatIds.Length > 0, "sourceProductIds != null && sourceProducts.Length > 0");
			Check.Require(maxTargetQuantity > 0, "maxTargetQuantity > 0");
			Check.Require(targetDiscountRateOrCash > 0, "targetDiscountRate > 0");

			this.sourceSaleFormatIds = new HashSet<int>(sourceSaleFormatIds);
			this.requiredSourceQuantity = requiredSourceQuantity;
			
			this.targetSaleFormatIds =  new HashSet<int>(targetSaleFormatIds);
			this.maxTargetQuantity = maxTargetQuantity;
			this.targetDiscountRateOrCash = targetDiscountRateOrCash;
			this.discountMode = discountMode;
			Type = OfferType.Custom;

			this.targetSelection = targetSelection;
		}



		public virtual OfferCandidates TargetSelection {
			get { return targetSelection; }
		}
		
		/// <summary>
		/// Returns a new array on every call.
		/// </summary>
		public virtual int[] SourceSaleFormatIds {
			get { return sourceSaleFormatIds.ToArray(); }
		}

		public virtual int[] TargetSaleFormatIds {
			get { return targetSaleFormatIds.ToArray(); }
		}

		public virtual decimal RequiredSourceQuantity {
			get { return requiredSourceQuantity; }
		}

		public virtual decimal MaxTargetQuantity {
			get { return maxTargetQuantity; }
		}

		public virtual decimal TargetDiscountRateOrCash {
			get { return targetDiscountRateOrCash; }
		}

		public virtual DiscountMode DiscountMode {
			get { return discountMode; }
		}

		#region IOfferStrategy Members
		public virtual OfferType Type { get; set; }
		
		public virtual ApplyOfferResult Apply(Schedule schedule, Ticket ticket, AppliedOffer appliedOffer, int maxApplications = int.MaxValue, bool applyOfferOnFrozenTickets = false)
		{
			var splittedLines = new List<SplittedLine>();

			// maxApplications counts passes. Its default of int.MaxValue leaves the limit to
			// CanApplyPack alone.
			while (CanApplyPack(ticket, schedule) && maxApplications > 0) {
				var newSourceLines = OffersExtensions.GetCandidateLines(ticket.Lines, schedule, SourceSaleFormatIds).TakeUntilTotalQuantityIsGreaterThan(requiredSourceQuantity).ToArray();
				var newTargetLines = OffersExtensions.GetCandidateLines(ticket.Lines, schedule, TargetSaleFormatIds, TargetSelection).TakeUntilTotalQuantityIsGreaterThan(maxTargetQuantity).ToArray();

				// Lines that qualify as both source and target are ordered by price, highest
				// first. If the source-only lines fall short, those shared lines are appended
				// after them. Source-only lines are then used first, and the pricier shared lines
				// go to the source side.
				var lines = newSourceLines.Intersect(newTargetLines).OrderByDescending(x => x.UnitPrice).ToArray();
				if (newSourceLines.Except(lines).Sum(x => x.Quantity) < requiredSourceQuantity) {
					newSourceLines = newSourceLines.Except(lines).Concat(lines).ToArray();
				}
				// Lines split in every pass are collected so the caller receives all of them.
				splittedLines.AddRange(ticket.SplitLinesToApplyOfferIfNeeded(newSourceLines, requiredSourceQuantity));

				// Targets are chosen again from lines not used as sources, so no line is both
				// source and target within one pack.
				newTargetLines = OffersExtensions.GetCandidateLines(ticket.Lines.Except(newSourceLines), schedule, TargetSaleFormatIds, TargetSelection).TakeUntilTotalQuantityIsGreaterThan(maxTargetQuantity).ToArray();
				splittedLines.AddRange(ticket.SplitLinesToApplyOfferIfNeeded(newTargetLines, maxTargetQuantity));

				ApplyPack(ticket, newSourceLines, newTargetLines, appliedOffer, applyOfferOnFrozenTickets);
				maxApplications--;
			}
			return new ApplyOfferResult(splittedLines.ToArray());
		}
		#endregion

		#region declarations
		private bool CanApplyPack(Ticket ticket, Schedule schedule) {
			if (!sourceSaleFormatIds.Any())
				return false;

			var sourceLines = OffersExtensions.GetCandidateLines(ticket.Lines, schedule, SourceSaleFormatIds);
			var targetLines = OffersExtensions.GetCandidateLines(ticket.Lines, schedule, TargetSaleFormatIds, TargetSelection);

			var sourceAndTarget = sourceLines.Intersect(targetLines);

			var sourceAndTargetQuantity = sourceAndTarget.Sum(x => x.Quantity);
			var sourceQuantity = sourceLines.Except(sourceAndTarget).Sum(x => x.Quantity);
			var targetQuantity = targetLines.Except(sourceAndTarget).Sum(x => x.Quantity);

			if (sourceQuantity + sourceAndTargetQuantity < requiredSourceQuantity)
				return false;

			// Source-only lines cover as much of the requirement as they can, and shared lines
			// cover the rest. For example, with required 2, source-only 1, shared 3 and
			// target-only 0, the result is isolatedSource 1 and source 0+(3-1)=2, so the pack
			// applies. With source-only 2 and nothing else, source is 0, and nothing is left to
			// discount.
			var isolatedSource = sourceQuantity > requiredSourceQuantity ? 0 : requiredSourceQuantity - sourceQuantity;
			var source = targetQuantity + (sourceAndTargetQuantity - isolatedSource); 
			return source  > 0;
		}

		private void ApplyPack(Ticket ticket, TicketLine[] sourceLines, TicketLine[] targetLines, AppliedOffer appliedOffer, bool applyOfferOnFrozenTickets = false) {
			var offerApplication = new OfferApplication(appliedOffer);
			foreach (var line in sourceLines) {
				// Source lines join the application with zero rate and zero cash, so they are
				// consumed without a discount.
				offerApplication.AddAffectedLine(line, 0, 0);
			}
			foreach (var line in targetLines) {
				var discountRate = DiscountMode == DiscountMode.Rate ? TargetDiscountRateOrCash : 0;
				// In Cash mode the per-unit amount is capped at the line total. For example, 1.50
				// per unit on quantity 3 with a total of 4.00 gives min(4.50, 4.00) = 4.00.
				var discountCash = DiscountMode == DiscountMode.Cash ? System.Math.Min(TargetDiscountRateOrCash * line.Quantity, line.TotalAmount) : 0;
				offerApplication.AddAffectedLine(line, discountRate, discountCash);
			}

			ticket.ApplyOffer(offerApplication, applyOfferOnFrozenTickets);
		}
		#endregion
		public override string ToString() {
			return string.Format("Promoción Pack/{0}", Id);
		}

		#region fields
		private readonly ISet<int> sourceSaleFormatIds;
		private readonly decimal requiredSourceQuantity;

		private readonly ISet<int> targetSaleFormatIds;
		private readonly decimal maxTargetQuantity;
		private readonly decimal targetDiscountRateOrCash;
		private readonly DiscountMode discountMode;
		private readonly OfferCandidates targetSelection;
		#endregion
	}
}
