/*
 * Models a point-of-sale ticket as an aggregate that owns its lines, payments, ticket-level
 * discounts, offers, price list, diners and kitchen-preparation state, and reports most changes
 * through DomainEvents. Many commands call ThrowIfFrozen first, so once Freeze sets the frozen
 * date the ticket rejects them, except where a flag such as splitLineOnFrozenTicket or
 * applyOfferOnFrozenTicket bypasses the check. The private line list also keeps cancelled lines.
 * InsertLineInPlace keeps each menu header followed by its children, and the Lines property
 * exposes a filtered, read-only copy. Amounts are not stored: they are built from the current
 * state on every read. A shared Null instance, backed by NullTicket, turns many commands into
 * no-ops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Offers;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Loyalty;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Warehouse;
using static CALVILIO.Common.DBC.Check;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Ordering
{
    /// <summary>
    /// Besides being an entity, the ticket acts as an invoice, loss and cancellation source and as
    /// a stock movement origin. The explicit interface members further down map these roles onto
    /// Id, GlobalId and the non-cancelled lines.
    /// </summary>
    public class Ticket : Entity<Ticket>, IInvoiceItem, ILossItem, ICancellationItem, IMovementOrigin
    {
        /// <summary>
        /// Holds every line in display order, including cancelled ones, until PurgeCancelledLines
        /// or a removal takes them out. Methods that must see cancelled lines read this field, and
        /// the others go through Lines.
        /// </summary>
        private readonly IList<TicketLine> lines;
        /// <summary>
        /// Set once in the constructor. The tip mode, the suggested tips and the default service
        /// charge used when joining are all read from this POS's Workplace.
        /// </summary>
        private readonly PosBase openerPos;
        /// <summary>
        /// Null means no POS is blocking the ticket. BlockerPos maps null to PosBase.Null for
        /// callers.
        /// </summary>
        private PosBase blockerPos;
        /// <summary>
        /// Replaced by ChangeOpenerUser, which has no ownership check of its own.
        /// </summary>
        private User openerUser;
        /// <summary>
        /// Null means no user has claimed the ticket. ClaimedBy sets it, ReleasedByUser clears it,
        /// and CurrentUser maps null to User.Null.
        /// </summary>
        private User currentUser;
        private Payments payments;
        private DateTime businessDay;
        /// <summary>
        /// Ticket-level cash discount, subtracted from the amount. It may be negative after Invert.
        /// Writing through the CashDiscountValue property also drops a cash-mode named discount,
        /// while writing the field directly does not.
        /// </summary>
        private DiscountValue cashDiscountValue;
        private DateTime? creationDate;
        /// <summary>
        /// Ticket-level rate discount as a fraction. The DiscountRateValue setter checks its range
        /// and drops a rate-mode named discount. Direct field writes in ApplyNamedDiscount and
        /// GetWithoutDiscounts skip both effects.
        /// </summary>
        private DiscountValue discountRateValue;
        private TicketLocation location;
        /// <summary>
        /// Counts calls to Printed. Nothing in this class decreases it, and a clone starts again at
        /// 0.
        /// </summary>
        private int printCount;
        private int? tableCompanions;
        private BuyerCustomer customer;
        private PriceList priceList;
        /// <summary>
        /// A value here is what makes IsFrozen true. Only Freeze sets it, and clones never copy it.
        /// </summary>
        private DateTime? frozenDate;
        /// <summary>
        /// Written once through the PreparationNumber property. DoJoin writes the field directly,
        /// and only RemovePreparationNumber clears it.
        /// </summary>
        private int? preparationNumber;

        /// <summary>
        /// A single shared NullTicket, built through the protected parameterless constructor. It
        /// therefore has no price list, opener user, opener POS or customer, and it has empty
        /// collections.
        /// </summary>
        public static readonly Ticket Null = new NullTicket();
        /// <summary>
        /// Null stands for "no named discount". The AppliedNamedDiscount property translates
        /// between null and AppliedNamedDiscount.Null in both directions.
        /// </summary>
        private AppliedNamedDiscount appliedNamedDiscount;
        /// <summary>
        /// Ticket-level offers as a set, so adding an offer already present has no effect.
        /// SetOffers replaces the set, and DoJoin merges into it.
        /// </summary>
        private readonly ISet<Offer> offers;
        private string friendlyName;
        private FixedTipSettings tipSettings;
        private AppliedServiceCharge appliedServiceCharge;
        private LoyaltyInfo loyaltyInfo;
        /// <summary>
        /// Starts true in every instance, clones included, because Clone does not copy it. Within
        /// this class only DisableOffers writes it.
        /// </summary>
        private bool enableOffers;
        /// <summary>
        /// Records which offers were applied at ticket level. It is cloned by Clone, inverted by
        /// Invert, cancelled by Cancel and cleared by ResetAllAppliedOffers.
        /// </summary>
        private AppliedTicketOffers appliedTicketOffers;
        /// <summary>
        /// Generated in the protected constructor, so every ticket, including a clone, gets its own
        /// GlobalId instead of sharing the source's.
        /// </summary>
        private readonly Guid globalId;


        #region Cloning
        /// <summary>
        /// Keeps the ticket-level discounts. The flags choose whether card transactions, line
        /// preparation status and the lines themselves are carried into the copy.
        /// </summary>
        public virtual Ticket CloneAsOpen(bool keepCardTransactions = false, bool keepPreparationStatus = true, bool keepLines = true)
        {
            return Clone(true, keepCardTransactions, keepPreparationStatus, keepLines);
        }

        /// <summary>
        /// Produces a copy whose ticket-level rate and cash discounts are DiscountValue.Null. Card
        /// transactions are dropped, and the lines are kept with their preparation status.
        /// </summary>
        public virtual Ticket CloneAsOpenedWithoutDiscounts()
        {
            return Clone(
                keepDiscounts: false,
                keepCardTransactions: false,
                keepPreparationStatus: true,
                keepLines: true
                );
        }

        /// <summary>
        /// Builds a new, unfrozen ticket through the internal constructor, which re-runs its null
        /// checks and creates fresh collections and a new GlobalId. It then copies state across.
        /// Nothing copies the frozen date, print count, friendly name, claiming user or the offers
        /// flag, so the clone starts unclaimed, unprinted, unnamed and with offers enabled.
        /// </summary>
        private Ticket Clone(bool keepDiscounts, bool keepCardTransactions, bool keepPreparationStatus, bool keepLines)
        {
            // The initializer runs its setters in order. DiscountRateValue and CashDiscountValue
            // may clear a named discount of their own mode, so AppliedNamedDiscount is assigned
            // after them to survive. TicketType set by the constructor from the price list is
            // overwritten further down with the source's value.
            var cloned = new Ticket(this.PriceList, Location, OpenerUser, OpenerPos, BusinessDay)
                             {
                                 tipSettings = tipSettings,
                                 DiscountRateValue = keepDiscounts ? DiscountRateValue.Clone() : DiscountValue.Null,
                                 CashDiscountValue = keepDiscounts ? CashDiscountValue.Clone() : DiscountValue.Null,
                                 TableCompanions = TableCompanions,
                                 customer = customer,
                                 UsePriceList = UsePriceList,
                                 AppliedNamedDiscount = AppliedNamedDiscount,
                                 appliedTicketOffers = appliedTicketOffers.Clone(),
                                 MinRequiredAmount = MinRequiredAmount,
                                 blockerPos = blockerPos
                             };

            // Without a source creation date the clone stays undated until its first line,
            // customer, positive diner count or payment stamps it.
            if (this.creationDate.HasValue)
                cloned.SetCreationDate(this.creationDate.Value);

            // ApplyServiceCharge rejects null and frozen tickets. The clone is never frozen at
            // this point, and the source's charge is never null because every setter path keeps a
            // non-null value.
            cloned.ApplyServiceCharge(AppliedServiceCharge);

            // Tip settings are copied only in the fixed-by-cashier mode, because SetTipSettings
            // throws in any other mode.
            if (cloned.TipSettingsMode == TipSettingsMode.Fixed)
                cloned.SetTipSettings(TipSettings);

            // Payments are rebuilt rather than shared, and card transactions are dropped unless
            // explicitly kept.
            cloned.Payments.Add(payments.Select(x => new DocumentPayment(x.Pos,
                                                                          x.Date,
                                                                          x.Method,
                                                                          x.PaidAmount,
                                                                          x.ChangeAmount,
                                                                          x.TipAmount,
                                                                          x.ExtraInformation,
                                                                          keepCardTransactions ? x.CardTransaction : null)).ToArray());

            // The clone's offer set is its own, so later SetOffers calls on either ticket do not
            // affect the other.
            cloned.offers.AddAll(this.Offers.ToList());

            // Cloned rather than shared, so Submitted on one ticket's loyalty info does not change
            // the other's.
            if (HasLoyaltyInfo)
                cloned.loyaltyInfo = loyaltyInfo.Clone();

            // Copied explicitly because the constructor derived TicketType from the price list,
            // and the source may have a different type.
            cloned.TicketType = this.TicketType;

            // The PreparationNumber setter rejects null, so the copy is guarded. The set-once rule
            // holds because the clone has just been created without one.
            if (PreparationNumber != null)
                cloned.PreparationNumber = this.PreparationNumber;

            // With keepLines false the clone keeps discounts, payments, offers and diners but has
            // no lines at all.
            if (!keepLines)
                return cloned;

            // Maps each source menu header to its clone, so that children can be attached to the
            // cloned header rather than to the source's.
            var linesAlreadyCloned = new Dictionary<TicketLine, TicketLine>();

            // Menu headers are cloned before the main loop so that every menu child can look up
            // its already-cloned owner, whatever order the lines are in. A line whose owner is not
            // a menu header of this ticket has no entry in the dictionary, and the lookup below
            // throws.
            lines.Where(x => x.Type == SoldProductType.MenuHeader).Each(x => linesAlreadyCloned.Add(x, x.Clone(null, keepPreparationStatus)));

            // Iterates the raw list, so cancelled lines are cloned too and the source order, with
            // menus as contiguous blocks, is reproduced.
            foreach (var line in lines)
            {
                if (linesAlreadyCloned.ContainsKey(line))
                {
                    cloned.lines.Add(linesAlreadyCloned[line]);
                }
                else
                {
                    if (line.Owner != null)
                    {
                        // A child is cloned with its cloned owner, not the source owner. This
                        // keeps the new ticket's lines from pointing into the old ticket.
                        cloned.lines.Add(line.Clone(linesAlreadyCloned[line.Owner], keepPreparationStatus));
                    }
                    else
                    {
                        cloned.lines.Add(line.Clone(null, keepPreparationStatus));
                    }
                }
            }

            return cloned;
        }
        #endregion

        #region Domain methods
        /// <summary>
        /// Fills the open slots of every menu ordered on the ticket with suitable standard lines
        /// already on it. The menu definitions for the header lines are loaded, the remaining group
        /// slots are computed, and each slot is filled with the best-priced candidates. The last
        /// candidate is split when it overshoots, and each chosen line is converted into a menu
        /// item of its header. No frozen check is made here, and the split deliberately bypasses
        /// it.
        /// </summary>
        public void CompleteMenu(ISaleFormatRepository saleFormatRepository)
        {
            // Loads the menu definitions of every header line in one repository call.
            // GetRemainingGroups later matches them to headers by product name.
            var salesFormats = saleFormatRepository.FindByIds(Lines.Where(x => x.Type == SoldProductType.MenuHeader).Select(x => x.Product.SaleFormatId)).Select(x => x.Product.As<Menu>());
            // Each product sale format maps to its categories. A sale format that cannot be found
            // maps to an empty array, so those lines never match a group.
            var saleFormatCategories = Lines.Where(x => x.Product.Type == SoldProductType.Standard).Select(x => x.Product.SaleFormatId).Distinct().ToDictionary(saleFormatId => saleFormatId, saleFormatId => saleFormatRepository.FindById(saleFormatId)?.Product.Categories.ToArray() ?? []);
            // Collects every line converted into a menu item across all groups, for the completion
            // event.
            var linesIncludedInMenus = new List<TicketLine>();
            // Collects the splits made when the chosen lines exceed a group's pending quantity,
            // for the completion event.
            var splittedLines = new List<SplittedLine>();
            // The groups are computed once, before any conversion, because GetRemainingGroups
            // materialises them with ToArray.
            GetRemainingGroups(salesFormats).Each(
                group =>
                {
                    // Candidates are evaluated against the current line list, so a line converted
                    // for an earlier group is already placed under its header when later groups
                    // are processed.
                    var candidates = GetCandidateLines(group, saleFormatCategories);
                    // Candidates are taken until their total reaches or exceeds the pending
                    // quantity, so only the last one can overshoot. For example, pending 2 with
                    // candidate quantities 1 and 3 gives 4, an overshoot of 2. The last line keeps
                    // 1 for the menu, and the split-off 2 stay as a plain product. The split
                    // bypasses the frozen check.
                    var overquantity = candidates.Sum(x => x.Quantity) - group.PendingQuantity;
                    // When the candidates fit exactly, or fall short of the pending quantity,
                    // nothing is split and all of them are converted whole.
                    if (overquantity > 0)
                        splittedLines.Add(SplitLine(candidates.Last(), overquantity, true));
                    // Every candidate is converted, including the last one after its excess has
                    // been split off into a separate plain line.
                    candidates.Each(l => ConvertLineToMenuItem(l, group.MenuHeader, group.MenuGroup));

                    linesIncludedInMenus.AddRange(candidates);
                });

            // Raised on every call, even when no group was pending and both lists are empty.
            DomainEvents.Raise(new MenuCompletedEvent(this, linesIncludedInMenus, splittedLines));
        }

        /// <summary>
        /// Filters the visible lines down to positive-quantity standard lines whose product and
        /// add-ins all have a menu-item price. Each must belong to the group's category, share its
        /// preparation order and carry no manual discount. The lines are then ordered by the
        /// largest per-unit saving, so the lines that gain most from the menu are used first.
        /// </summary>
        private TicketLine[] GetCandidateLines(RemainingMenuGroup group, IDictionary<int, Category[]> saleFormatCategories)
        {
            return Lines.Where(x => x.Quantity > 0)
                .Where(l => l.Type == SoldProductType.Standard)
                .Where(AllProductsHasPriceAsMenuItem)
                .Where(line => IsIncludedInGroupCategory(group, line, saleFormatCategories))
                .Where(line => line.PreparationOrder.Equals(group.PreparationOrder))
                .Where(line => !HasManualDiscounts(line))
                .OrderByDescending(GetPriceReductionIfIncludedInMenu)
                .TakeUntilTotalQuantityIsGreaterThan(group.PendingQuantity)
                .ToArray();
        }

        /// <summary>
        /// A line with no cash or rate discount never counts as manually discounted, whatever its
        /// applied offer.
        /// </summary>
        private bool HasManualDiscounts(TicketLine line)
        {
            // Discounts that come from an offer carry an offer code and do not count as manual.
            return (line.HasCashDiscount || line.HasDiscountRate) && String.IsNullOrEmpty(line.AppliedOffer.Code);
        }

        /// <summary>
        /// Reads the categories preloaded by CompleteMenu, so checking a line costs no repository
        /// call. The lookup is keyed by the line product's sale format id.
        /// </summary>
        private static bool IsIncludedInGroupCategory(RemainingMenuGroup @group, TicketLine line, IDictionary<int, Category[]> saleFormatCategories)
        {
            return saleFormatCategories[line.Product.SaleFormatId].Contains(group.Category);
        }

        /// <summary>
        /// One add-in without a menu-item price in the current price list is enough to exclude the
        /// whole line from menu completion.
        /// </summary>
        private bool AllProductsHasPriceAsMenuItem(TicketLine line)
        {
            return new[] { line.Product }
                .Concat(line.Addins)
                .All(x => PriceList.HasPrice(x.SaleFormatId, SaleFormatRole.MenuItem));
        }

        private decimal GetPriceReductionIfIncludedInMenu(TicketLine candidate)
        {
            // This is the saving per unit, the current unit amount minus the sum of the menu-item
            // prices. For example, a line totalling 12 for quantity 2 is 6 per unit. If product
            // and add-ins cost 4 as menu items, the saving is 2. Quantity is never 0 here because
            // candidates are filtered to Quantity > 0.
            var totalUnitPrice = candidate.TotalAmount / candidate.Quantity;
            var productsUnitPrice = new[] { candidate.Product }
                .Concat(candidate.Addins)
                .Sum(x => PriceList.GetPrice(x.SaleFormatId, SaleFormatRole.MenuItem));
            return totalUnitPrice - productsUnitPrice;
        }

        /// <summary>
        /// Delegates the repricing to the line, passing the ticket's current price list, and then
        /// repositions it in the list.
        /// </summary>
        private void ConvertLineToMenuItem(TicketLine candidateLine, TicketLine owner, string candidateMenuGroup)
        {
            candidateLine.ConvertToMenuItem(owner, candidateMenuGroup, PriceList);

            // The line is removed and re-inserted so it ends up right after its new header's
            // existing children rather than where it was ordered.
            lines.Remove(candidateLine);

            // InsertLineInPlace places the line by its Owner, so it must run after the conversion
            // above has attached the line to its header.
            InsertLineInPlace(this, candidateLine);
        }

        /// <summary>
        /// For each header on the ticket, finds its menu definition and computes, per group, how
        /// many more items the ordered menus can still take. Only groups with a positive remainder
        /// are returned. ToArray fixes the result before CompleteMenu starts converting lines.
        /// </summary>
        private IEnumerable<RemainingMenuGroup> GetRemainingGroups(IEnumerable<Menu> menus)
        {
            return Lines.Where(x => x.Type == SoldProductType.MenuHeader)
                .SelectMany(
                    header =>
                    {
                        // Only non-cancelled children are counted, because this reads Lines.
                        var childs = Lines.Where(l => l.Owner != null && l.Owner.Equals(header)).ToArray();

                        // Each header must match exactly one menu by product name, otherwise
                        // Single throws.
                        return menus.Single(x => x.Name == header.Product.ProductName).Groups
                            .Select(
                                group =>
                                {
                                    // A child belongs to a group when its product's group name
                                    // equals the group's name.
                                    var linesInGroup = childs.Where(x => x.Product.GroupName == group.Name);
                                    // Each slot of the group still to be filled is counted once
                                    // per menu ordered. For example, a header of quantity 2 with
                                    // MaxItems 3 and 4 items already in the group leaves 2
                                    // pending. The cast drops any fraction, and Math.Max keeps
                                    // overfilled groups at 0 so they are filtered out below.
                                    var pendingQuantity = global::System.Math.Max(0, (int)(header.Quantity * group.MaxItems - linesInGroup.Sum(x => x.Quantity)));
                                    return new RemainingMenuGroup(header, group.Name, group.ItemsCategory, group.PreparationOrder, pendingQuantity);
                                });
                    })
                .Where(x => x.PendingQuantity > 0)
                .ToArray();
        }

        /// <summary>
        /// Immutable description of one menu group still needing items: the header it belongs to,
        /// the group name and category, the preparation order candidates must share, and the whole
        /// quantity still missing.
        /// </summary>
        private class RemainingMenuGroup
        {
            public TicketLine MenuHeader { get; private set; }
            public Category Category { get; private set; }
            public string MenuGroup { get; private set; }
            public int PendingQuantity { get; private set; }
            public PreparationOrder PreparationOrder { get; private set; }

            public RemainingMenuGroup(TicketLine menuHeader, string menuGroup, Category category, PreparationOrder preparationOrder, int pendingQuantity)
            {
                MenuHeader = menuHeader;
                PendingQuantity = pendingQuantity;
                MenuGroup = menuGroup;
                Category = category;
                PreparationOrder = preparationOrder;
            }
        }
        #endregion

        /// <summary>
        /// Sets the defaults shared by every ticket. It is used directly by NullTicket and as the
        /// first step of the internal constructor. The price list, opener user and opener POS stay
        /// null here.
        /// </summary>
        protected Ticket()
        {
            lines = new List<TicketLine>();
            creationDate = null;
            location = new TicketLocation();
            TableCompanions = null;
            printCount = 0;
            priceList = null;
            // New tickets follow the sale centre's price list until a customer or user list
            // replaces it.
            UsePriceList = UsePriceList.FromSaleCenter;
            appliedNamedDiscount = null;
            friendlyName = string.Empty;
            blockerPos = null;
            frozenDate = null;
            // Goes through the Payments setter, which would turn a null into an empty Payments as
            // well.
            Payments = new Payments();
            offers = new HashSet<Offer>();
            currentUser = null;
            tipSettings = FixedTipSettings.Null;
            appliedServiceCharge = AppliedServiceCharge.Null;
            discountRateValue = DiscountValue.Null;
            cashDiscountValue = DiscountValue.Null;
            loyaltyInfo = null;
            // A fresh identifier per instance, which makes clones distinguishable from their
            // source.
            globalId = Guid.NewGuid();
            appliedTicketOffers = new AppliedTicketOffers();
            MinRequiredAmount = 0;
            enableOffers = true;
        }

        /// <summary>
        /// Creates a ticket for a location and business day, opened by a user at a POS under a
        /// price list. The ticket type is taken from that price list. The business day is written
        /// to the field directly, so the truncation check in the BusinessDay setter does not apply
        /// here.
        /// </summary>
        internal Ticket(PriceList priceList, TicketLocation location, User openerUser, PosBase openerPos, DateTime businessDay)
            : this()
        {
            // A ticket always starts with a location, an opener user, a price list and an opener
            // POS.
            Require(location != null, "La ubicación no puede ser nula");
            Require(openerUser != null, "El usuario de apertura no puede ser nulo");
            Require(priceList != null, "La lista de precios no puede ser nula");
            Require(openerPos != null, "El TPV de apertura no puede ser nulo");

            this.location = location;
            this.openerUser = openerUser;
            this.businessDay = businessDay;
            PriceList = priceList;
            this.openerPos = openerPos;
            TicketType = priceList.TicketType;
        }

        #region Basic properties
        /// <summary>
        /// Read-only after construction. It is exposed to invoicing through
        /// IInvoiceItem.TicketGlobalId.
        /// </summary>
        public virtual Guid GlobalId
        {
            get { return globalId; }
        }

        /// <summary>
        /// Read-only outside the class. Printed is the only writer.
        /// </summary>
        public virtual int PrintCount
        {
            get { return printCount; }
        }

        /// <summary>
        /// Exposes the ticket-level offer record. The private setter turns null into an empty
        /// record.
        /// </summary>
        public virtual AppliedTicketOffers AppliedOffers
        {
            get { return appliedTicketOffers; }
            private set { appliedTicketOffers = value ?? new AppliedTicketOffers(); }
        }

        public int? PreparationNumber
        {
            get { return preparationNumber; }
            set 
            {
                // The preparation number can be set only once and never to null.
                // RemovePreparationNumber is the only way to clear it.
                Require(!preparationNumber.HasValue, "No se puede establecer el preparation number si ya se había establecido antes");
                Require(value.HasValue, "No se puede quitar el preparation number una vez establecido");
                preparationNumber = value;
            }
        }

        /// <summary>
        /// Minimum net amount below which EnsureMinRequiredAmount refuses to close a sale.
        /// SetTableCompanions derives it from the diner count, DoJoin adds the source's value, and
        /// any non-zero value makes IsInUse true.
        /// </summary>
        public virtual decimal MinRequiredAmount { get; set; }

        /// <summary>
        /// Unlike the setter, this has no frozen or state check. After clearing, the setter accepts
        /// a new number again.
        /// </summary>
        public void RemovePreparationNumber()
        {
            preparationNumber = null;
        }

        /// <summary>
        /// Marks each non-cancelled line as printed and counts the print. Once printed, lines can
        /// only be taken out through RemovePrintedLine or CancelPrintedLine.
        /// </summary>
        public virtual void Printed()
        {
            ThrowIfFrozen();
            Lines.Each(x => x.Printed());
            printCount++;
        }

        /// <summary>
        /// Follows the active price list: it is set in the constructor, by
        /// SetPriceListAndUpdatePrices and by SaleCenterPriceListHasChangedTo. Clone overrides it
        /// with the source's value.
        /// </summary>
        public virtual TicketType TicketType { get; internal set; }

        /// <summary>
        /// Refreshes the stored customer data only when it describes the same customer id. A ticket
        /// without a customer, or a different customer, is left unchanged.
        /// </summary>
        public void UpdateCustomerData(BuyerCustomer newCustomerData)
        {
            if (customer != null && customer.Id == newCustomerData.Id)
                customer = newCustomerData;
        }

        public string FriendlyName
        {
            get { return friendlyName; }
        }

        public virtual User OpenerUser
        {
            get { return openerUser; }
        }

        public PosBase OpenerPos
        {
            get { return openerPos; }
        }

        public PosBase BlockerPos
        {
            get { return blockerPos ?? PosBase.Null; }
        }

        public virtual User CurrentUser
        {
            get { return (currentUser ?? User.Null); }
        }

        /// <summary>
        /// Null means no diners were recorded. IsInUse treats any value as a sign the ticket is in
        /// use.
        /// </summary>
        public virtual int? TableCompanions
        {
            get { return tableCompanions; }
            private set
            {
                // Zero companions are stored as null, so "no companions" has a single
                // representation.
                tableCompanions = value == 0 ? null : value;
            }
        }

        /// <summary>
        /// Records the number of diners and keeps the optional per-diner supplement line and the
        /// minimum amount in step with it. Setting the same number again returns before anything
        /// else happens and raises no event. There is no ThrowIfFrozen here, so without a
        /// supplement the count can change even on a frozen ticket.
        /// </summary>
        public virtual void SetTableCompanions(int? companions, Maybe<SoldProduct> supplementProduct, User user, PosBase pos, int? warehouseId, decimal minTableCompanionAmount)
        {
            // A supplement needs a user, a POS and a warehouse, unless companions are being
            // cleared or set to 0.
            Require(!companions.HasValue || companions.Value == 0 || (supplementProduct == Maybe<SoldProduct>.Empty || (user != null && pos != null && warehouseId.HasValue)), "Si hay suplemento, este debe de llevar un usuario, un tpv y almacén asociado.");
            // A supplement adds or changes a line, so it is refused on a frozen ticket.
            Require(!IsFrozen || supplementProduct == Maybe<SoldProduct>.Empty, "No se puede pasar suplemento si el ticket está congelado");

            // Comparison of nullable ints: an unset count versus 0 is not equal, so passing 0 to a
            // ticket without diners continues. The setter stores null and the change event is
            // still raised.
            if (TableCompanions == companions)
                return;

            // A missing previous count is treated as 0, which both the minimum check and the
            // supplement check below rely on.
            var previousTableCompanions = TableCompanions ?? 0;
            TableCompanions = companions;

            // The minimum is recalculated only when none is set, or when it still equals the
            // per-companion default for the previous count, so a hand-set minimum survives. For
            // example, 4 companions with a minimum of 40 and 10 per companion gives 40 / 4 = 10.
            // Changing to 6 companions then recomputes the minimum to 60.
            if (MinRequiredAmount == 0 || (previousTableCompanions != 0 && MinRequiredAmount / previousTableCompanions == minTableCompanionAmount))
                MinRequiredAmount = TableCompanions == null ? MinRequiredAmount : TableCompanions.Value * minTableCompanionAmount;

            // Only a positive diner count stamps the creation date. Clearing the count or setting
            // it to 0 does not.
            if (TableCompanions != null)
            {
                if (TableCompanions.Value > 0)
                    SetCreationDateIfNeeded(this);
            }

            // Runs only when a supplement product is given. Otherwise the supplement lines are not
            // touched.
            supplementProduct.Apply(
                supplement =>
                    {
                        // Clearing the diners gives 0, which makes an existing supplement line go
                        // through the zero-quantity path of ChangeLineQuantity.
                        var companionsValue = TableCompanions ?? 0;

                        // Supplement lines are found by product equality among non-cancelled
                        // lines.
                        var supplementLines = lines.Where(x => Equals(x.Product, supplement) && !x.IsCancelled).ToArray();

                        // If supplement lines exist but none match the old companion count, they
                        // were edited by hand and are left alone.
                        if (supplementLines.Any() && supplementLines.None(x => x.Quantity == previousTableCompanions))
                            return;

                        // Only the first non-cancelled supplement line is adjusted, even if
                        // several exist.
                        var line = lines.Where(l => !l.IsCancelled).FirstOrDefault(x => Equals(x.Product, supplement));
                        // With no supplement line yet, one is added only for a positive count.
                        // Clearing the diners when no supplement line exists changes nothing.
                        if (line == null)
                        {
                            if (companionsValue > 0)
                                this.AddLine(user.Id, warehouseId.Value, supplement, companionsValue);
                        }
                        else
                        {
                            // For example, going from 4 diners to 0 with an unprinted, unordered
                            // supplement line of quantity 4 routes to RemoveLine. An ordered line
                            // of 4 going to 6 has its quantity set to 6, and the kitchen is
                            // notified.
                            ChangeLineQuantity(line, companionsValue, pos, user, true);
                        }
                    });

            // Raised whenever the stored count actually changed, with or without a supplement.
            DomainEvents.Raise(new TicketTableCompanionChangedEvent(this));
        }

        /// <summary>
        /// The internal setter performs no checks. NullTicket turns it into a no-op.
        /// </summary>
        public virtual TicketLocation Location
        {
            get { return location; }
            internal set
            {
                location = value;
            }
        }

        /// <summary>
        /// Freeze writes this through the setter, so the date passed to Freeze must have no time
        /// part.
        /// </summary>
        public virtual DateTime BusinessDay
        {
            get { return businessDay; }
            protected internal set
            {
                // The business day must be a date with no time part.
                Require(value.Date == value, "La fecha de negocio debe estar truncada");
                businessDay = value;
            }
        }

        /// <summary>
        /// Null until a line, a customer, a positive diner count or a payment stamps it, or until
        /// SetCreationDate is called.
        /// </summary>
        public virtual DateTime? CreationDate
        {
            get { return creationDate; }
        }
        #endregion

        #region Lines
        /// <summary>
        /// Most queries in this class read Lines, so cancelled lines are ignored unless a method
        /// deliberately reads the raw field.
        /// </summary>
        public virtual IList<TicketLine> Lines
        {
            // This returns a read-only copy without cancelled lines. Changes made through it never
            // reach the ticket.
            get { return new List<TicketLine>(lines.Where(x => !x.IsCancelled)).AsReadOnly(); }
        }

        /// <summary>
        /// A snapshot including cancelled lines. AcceptPreparationCancellation uses it to accept
        /// lines that Lines hides.
        /// </summary>
        public IList<TicketLine> LinesIncludingCancelled
        {
            get { return new List<TicketLine>(lines).AsReadOnly(); }
        }

        /// <summary>
        /// Invoicing sees only the non-cancelled lines.
        /// </summary>
        IEnumerable<TicketLine> IInvoiceItem.Lines { get { return Lines.AsEnumerable(); } }
        int IInvoiceItem.TicketId { get { return Id; } }
        Guid IInvoiceItem.TicketGlobalId { get { return GlobalId; } }
        /// <summary>
        /// Loss and cancellation documents refer to the ticket by its persistent Id.
        /// </summary>
        int ILossItem.TicketId { get { return Id; } }
        int ICancellationItem.TicketId { get { return Id; } }
        #endregion

        #region Frozen
        /// <summary>
        /// Frozen means a frozen date is recorded. There is no operation that unfreezes a ticket.
        /// </summary>
        public bool IsFrozen
        {
            get { return frozenDate.HasValue; }
        }

        /// <summary>
        /// Returns the Payments object itself rather than a copy, so Clone and DoJoin add to it
        /// directly.
        /// </summary>
        public Payments Payments
        {
            get { return payments; }
            private set { payments = value ?? new Payments(); }
        }

        /// <summary>
        /// Tips are derived from the payments, not stored separately.
        /// </summary>
        public TipPayment[] Tips
        {
            get { return Payments.Tips; }
        }

        public DateTime? FrozenDate
        {
            get { return frozenDate; }
        }

        /// <summary>
        /// Cancelled lines do not count, so a ticket whose lines were all cancelled is empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return Lines.Count == 0; }
        }

        /// <summary>
        /// True as soon as anything distinguishes the ticket from a fresh one, such as lines, a
        /// real customer, diners, payments, a non-default price list, loyalty data, discounts or a
        /// minimum amount. DoJoin uses it to decide whether the target adopts the source's
        /// ticket-level discounts.
        /// </summary>
        public virtual bool IsInUse
        {
            get
            {
                return
                    Lines.Count > 0
                    || this.Customer != null && Customer.Id != 0
                    || this.TableCompanions != null
                    || Lines.Any(x => x.Status != TicketLineStatus.New)
                    || (Payments.Any())
                    || this.UsePriceList != UsePriceList.FromSaleCenter
                    || this.HasLoyaltyInfo
                    || this.HasDiscountRate
                    || this.HasCashDiscount
                    || this.MinRequiredAmount != 0;
            }
        }
        #endregion

        #region Amount
        /// <summary>
        /// A new DynamicTicketAmount wrapping this ticket is built on every read, so it always
        /// works from the current lines and discounts.
        /// </summary>
        public virtual AbstractAmount Amount
        {
            get { return new DynamicTicketAmount(this); }
        }

        /// <summary>
        /// Only the ticket-level rate and cash discounts are removed, because GetWithoutDiscounts
        /// clears only those two fields. Line discounts still apply.
        /// </summary>
        public virtual AbstractAmount AmountWithoutDiscounts
        {
            get { return GetWithoutDiscounts(() => Amount); }
        }
        #endregion

        #region Commands
        /// <summary>
        /// If businessDay has a time part, the BusinessDay setter throws after the user has been
        /// released and the POS unblocked, but before the frozen date is set. The ticket is then
        /// left unclaimed and not frozen.
        /// </summary>
        public virtual void Freeze(DateTime businessDay, DateTime frozenDate)
        {
            // The user is released and the POS unblocked before frozenDate is set, because both
            // throw once the ticket is frozen.
            Require(!IsFrozen, "Si el ticket ya está frozen, no deberíamos haber llegado a llamar a esto");

            ReleasedByUser();
            UnblockedByPos();
            BusinessDay = businessDay;
            this.frozenDate = frozenDate;

            DomainEvents.Raise(new TicketFrozenEvent(this));
        }
        #endregion

        #region Associations
        /// <summary>
        /// Null when no customer has been set.
        /// </summary>
        public virtual BuyerCustomer Customer
        {
            get { return customer; }
        }

        /// <summary>
        /// Read by offer handling outside this class.
        /// </summary>
        public virtual bool EnableOffers
        {
            get { return enableOffers; }
        }

        /// <summary>
        /// Ensures a ticket about to produce a non-basic document has a customer with a CIF. If the
        /// copy on the ticket lacks one, the customer is reloaded. It throws when the stored
        /// customer has none either, and otherwise replaces the ticket's copy with one carrying the
        /// CIF and its other fields unchanged. There is no frozen check here.
        /// </summary>
        public void UpdateCustomerCifIfNeeded(DocumentType documentType, ICustomerRepository customerRepository)
        {
            if (documentType.IsBasic())
                return;

            Require(customer != null, "No se debería intentar actualizar el CIF de un cliente para emitir una factura si el ticket no tiene cliente asignado todavía");
            if (string.IsNullOrEmpty(customer.Cif))
            {
                var customerAux = customerRepository.FindById(customer.Id);
                if (string.IsNullOrEmpty(customerAux.Cif))
                    throw new InvalidCustomerCifException(Localize.Text(Res.Msg.MSG_INVALID_CUSTOMER_CIF_TO_CREATE_STANDARD_INVOICE));

                customer = new BuyerCustomer(customer.Id, customerAux.Cif, customer.FiscalName, customer.BusinessName, customer.DiscountRate, customer.ApplySurcharge, customer.CountryCode, customer.Address);
            }
        }

        /// <summary>
        /// Sets or clears the customer, optionally moves the ticket rate to the customer's rate,
        /// and switches to the customer's price list or back to the sale centre's. A price list
        /// chosen by the user stays in place in every case. For example, with rate 0.1 equal to the
        /// old customer's, a new customer at 0.2 sets 0.2. A hand-set 0.05 stays 0.05.
        /// </summary>
        public virtual void SetBuyerCustomer(Maybe<BuyerCustomer> customer, Maybe<PriceList> customerPriceList, PriceList saleCenterPriceList, bool applyCustomerDiscounts = true, bool reapplyOffers = true)
        {
            // Read before the customer is replaced, because IsDefaultDiscountApplied compares the
            // current rate with the old customer's rate.
            var applyDefaultDiscount = IsDefaultDiscountApplied;
            var oldCustomer = this.customer;

            // An empty Maybe clears the customer.
            this.customer = customer.GetValueOr(null);

            if (this.customer != null)
                SetCreationDateIfNeeded(this);

            if (applyDefaultDiscount && applyCustomerDiscounts)
            {
                // The customer's rate is applied only if the current rate was not set by hand.
                // Removing the customer then clears it.
                DiscountRateValue = this.customer == null ? DiscountValue.Null : new DiscountValue(this.customer.DiscountRate, null);
            }

            // Without a customer, or with a customer that has no list of its own, the sale centre
            // list is used. Both branches pass true for resetting offers on frozen tickets in the
            // raised price list event.
            customer.Match(
                () => SetSaleCenterPriceList(saleCenterPriceList, resetOffersOnFrozenTickets: true),
                c =>
                customerPriceList.Match(
                    () => SetSaleCenterPriceList(saleCenterPriceList, resetOffersOnFrozenTickets: true),
                    priceList => SetCustomerPriceList(priceList, resetOffersOnFrozenTickets: true)));

            // Carries the previous customer and whether offers should be reapplied, for handlers
            // outside this class.
            DomainEvents.Raise(new TicketCustomerChangedEvent(this, oldCustomer, reapplyOffers));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Taken from the location, so it follows any later change of Location.
        /// </summary>
        public virtual int SaleCenterId
        {
            get { return Location.SaleCenterId; }
        }

        public bool IsDefaultDiscountApplied
        {
            // The default discount counts as applied when there is no rate, or the rate equals the
            // customer's. This decides whether changing customer may overwrite the rate.
            get { return( Customer != null && Customer.DiscountRate == DiscountRate) || (DiscountRate == 0); }
        }

        /// <summary>
        /// False when there is no customer.
        /// </summary>
        public bool ApplySurcharge
        {
            get { return Customer != null && Customer.ApplySurcharge; }
        }

        /// <summary>
        /// For example, a net of 50 with 30 paid leaves 20. An overpaid sale or a refund ticket
        /// gives a negative value.
        /// </summary>
        public decimal PendingAmount
        {
            get { return Amount.Net - Payments.Amount; }
        }

        #region Price lists
        public PriceList PriceList
        {
            get { return priceList; }
            internal set { priceList = value; }
        }

        /// <summary>
        /// True when at least one non-cancelled line is ready to serve.
        /// </summary>
        public virtual bool PreparationsReady
        {
            get { return Lines.Any(x => x.Status.IsIn(TicketLineStatus.ReadyToServe)); }
        }
        #endregion

        #region Tips
        public FixedTipSettings TipSettings
        {
            get { return tipSettings; }
        }

        /// <summary>
        /// Read from the opener POS's workplace on every call.
        /// </summary>
        public SuggestedTipsSettings SuggestedTipsSettings
        {
            get { return OpenerPos.Workplace.SuggestedTipsSettings; }
        }

        /// <summary>
        /// Only valid while the workplace uses the fixed mode. A null argument is stored as
        /// FixedTipSettings.Null.
        /// </summary>
        public void SetTipSettings(FixedTipSettings settings)
        {
            ThrowIfFrozen();

            if (TipSettingsMode != TipSettingsMode.Fixed)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SET_FIXED_TIP_SETTINGS));

            tipSettings = settings ?? FixedTipSettings.Null;
        }
        #endregion

        #region Service Charge
        public AppliedServiceCharge AppliedServiceCharge
        {
            get { return appliedServiceCharge; }
        }

        /// <summary>
        /// Replaces any previous charge. Clearing is done by passing AppliedServiceCharge.Null,
        /// since null itself is rejected.
        /// </summary>
        public void ApplyServiceCharge(AppliedServiceCharge serviceCharge)
        {
            Require(serviceCharge != null, "El cargo por servicio no puede ser nulo");

            ThrowIfFrozen();

            appliedServiceCharge = serviceCharge;
        }
        #endregion

        #region Loyalty
        /// <summary>
        /// Null when no loyalty member is attached. HasLoyaltyInfo tests exactly this.
        /// </summary>
        public virtual LoyaltyInfo LoyaltyInfo
        {
            get { return loyaltyInfo; }
        }
        #endregion
        #endregion

        #region Commands
        #region Lines
        /// <summary>
        /// Physically deletes an unordered, unprinted line together with its direct children, and
        /// reports all of them in one event. Printed lines must go through RemovePrintedLine
        /// instead.
        /// </summary>
        public virtual void RemoveLine(TicketLine line)
        {
            Require(line != null, "La línea no puede ser nula");

            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status);
            if (line.HasBeenPrinted)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_LINE_BECAUSE_IT_HAS_BEEN_PRINTED_BY_ANOTHER_USER, line.Product.ProductName));

            var removedLines = RemoveLineAndChildren(line, false);

            DomainEvents.Raise(new TicketLinesRemovedEvent(this, removedLines.ToArray()));
        }

        /// <summary>
        /// For an unordered line that has already been printed. The line and its direct children
        /// stay on the ticket, marked as cancelled with the user and reason, so the print can still
        /// be accounted for.
        /// </summary>
        public virtual void RemovePrintedLine(TicketLine line, User user, string cancelReason)
        {
            Require(line != null, "La línea no puede ser nula");

            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status);
            if (!line.HasBeenPrinted)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_LINE_THAT_HAS_NOT_BEEN_PRINTED));

            var removedLines = RemoveLineAndChildren(line, true, user.Id, cancelReason);

            DomainEvents.Raise(new TicketLinesRemovedEvent(this, removedLines.ToArray()));
        }

        private IEnumerable<TicketLine> RemoveLineAndChildren(TicketLine line, bool justMarkAsCancelled, int? userId = null, string cancelReason = null)
        {
            // Cancelling, as opposed to deleting, has to record a user with a positive id.
            Check.Require(!justMarkAsCancelled || (justMarkAsCancelled && userId.HasValue && userId.Value > 0), "Si se cancela la línea debe asignarse el usuario");

            // Only direct children are included. Cancelled children are skipped because Lines
            // filters them out.
            var removedLines = new[] { line }.Concat(Lines.Where(x => x.Owner == line)).ToList();
            // Deleting removes the lines from the raw list. Cancelling only marks them, so they
            // remain in LinesIncludingCancelled.
            removedLines.ForEach(
                x =>
                {
                    if (justMarkAsCancelled)
                        x.Cancelled(userId.Value, cancelReason);
                    else
                        lines.Remove(x);
                });
            return removedLines;
        }

        /// <summary>
        /// Only unordered lines can change add-ins. The old add-ins are copied first so that the
        /// event can report both the before and after sets.
        /// </summary>
        public virtual void ChangeAddins(TicketLine line, IEnumerable<SoldProduct> newAddins)
        {
            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status, Localize.Text(Res.Msg.MSG_CANNOT_CHANGE_ADDINS_OF_ORDERED_LINE));

            var oldAddins = line.Addins.ToArray();

            line.ChangeAddins(newAddins);

            DomainEvents.Raise(new TicketLineAddinsChangedEvent(this, line, oldAddins, newAddins.ToArray()));
        }

        /// <summary>
        /// Replaces the removed ingredients of an unordered line. Unlike ChangeAddins, no event is
        /// raised.
        /// </summary>
        public virtual void ChangeIngredients(TicketLine line, IEnumerable<RemovedIngredient> newRemovedIngredients)
        {
            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status, Localize.Text(Res.Msg.MSG_CANNOT_ADJUST_INGREDIENTS_OF_ORDERED_LINE));

            line.SetRemovedIngredients(newRemovedIngredients.ToArray());
        }

        /// <summary>
        /// The counterpart of SetQuantity for lines already sent to the kitchen. The caller decides
        /// whether kitchen printers are notified.
        /// </summary>
        public virtual void SetQuantityOfOrderedLine(TicketLine line, decimal quantity, PosBase pos, User user, bool notifyInKitchenPrinters)
        {
            ThrowIfFrozen();

            if (line.Status == TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status);

            ChangeLineQuantity(line, quantity, pos, user, notifyInKitchenPrinters);
        }

        /// <summary>
        /// For unordered lines only, and kitchen notification is always off. A zero quantity
        /// removes the line, or for a printed line cancels it.
        /// </summary>
        public virtual void SetQuantity(TicketLine line, decimal quantity, PosBase pos, User user)
        {
            Require(line != null, "la línea debe ser != null");

            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status);

            ChangeLineQuantity(line, quantity, pos, user, false);
        }

        /// <summary>
        /// Used after a ticket is divided. It raises no event and ignores line status and printing.
        /// A zero quantity deletes the line and its direct children outright.
        /// </summary>
        public virtual void SetQuantityAfterDivision(TicketLine line, decimal quantity)
        {
            Require(line != null, "la línea debe ser != null");
            AssertAreOwnLines(line);

            ThrowIfFrozen();

            if (quantity == 0)
            {
                RemoveLineAndChildren(line, false);
            }
            else
            {
                line.Quantity = quantity;
            }
        }

        private void ChangeLineQuantity(TicketLine line, decimal quantity, PosBase pos, User user, bool notifyInKitchen)
        {
            // A negative quantity, meaning a return, is allowed only on lines not yet sent to the
            // kitchen.
            if (line.Status != TicketLineStatus.New && quantity < 0)
                throw new InvalidTicketLineStateException(line.Id, line.Status, Localize.Text(Res.Msg.MSG_CANNOT_SET_NEGATIVE_QUANTITY_IN_NOT_NEW_LINE, line.Status.GetDescription()));

            // Captured before the change so that the event can report both quantities.
            var oldQuantity = line.Quantity;

            if (quantity != 0)
            {
                line.Quantity = quantity;

                DomainEvents.Raise(new TicketLineQuantityChangedEvent(this, line, oldQuantity, pos, user, notifyInKitchen));
            }
            else
            {
                // A zero quantity is routed by two facts, whether the line was printed and whether
                // it was ordered. Unordered lines are removed, and ordered lines are cancelled.
                if (!line.HasBeenPrinted && line.Status == TicketLineStatus.New)
                {
                    RemoveLine(line);
                }
                else if (!line.HasBeenPrinted && line.Status != TicketLineStatus.New)
                {
                    CancelLine(line, pos, user, Localize.Text(Res.Msg.MSG_LINE_CANCELLED_BY_ZERO_QTY));
                }
                else if (line.HasBeenPrinted && line.Status == TicketLineStatus.New)
                {
                    RemovePrintedLine(line, user, Localize.Text(Res.Msg.MSG_LINE_CANCELLED_BY_ZERO_QTY));
                }
                else if (line.HasBeenPrinted && line.Status != TicketLineStatus.New)
                {
                    CancelPrintedLine(line, pos, user, Localize.Text(Res.Msg.MSG_LINE_CANCELLED_BY_ZERO_QTY));
                }
            }
        }

        /// <summary>
        /// A manual price change is reported twice: as a line price change, and as a price list
        /// change with offer resetting on frozen tickets turned off.
        /// </summary>
        public virtual void SetNewPrice(TicketLine line, decimal newPrice)
        {
            Require(line != null, "la línea debe ser != null");

            ThrowIfFrozen();

            line.SetNewPrice(newPrice);

            DomainEvents.Raise(new TicketLinePriceChangedEvent(this));
            DomainEvents.Raise(new TicketPriceListChangedEvent(this, false));
        }

        /// <summary>
        /// Reassigns the line's creator. Only lines of this ticket are accepted, cancelled ones
        /// included.
        /// </summary>
        public virtual void SetLineCreator(TicketLine line, int userId)
        {
            Require(line != null, "La línea no puede ser nula");
            Require(lines.Contains(line), "La línea debe pertenecer al ticket");

            ThrowIfFrozen();

            line.UserId = userId;
        }

        /// <summary>
        /// Changes the opener user. This is independent of CurrentUser, which tracks who has
        /// claimed the ticket.
        /// </summary>
        public virtual void ChangeOpenerUser(User user)
        {
            Require(user != null, "El propietario del ticket no puede ser null");

            ThrowIfFrozen();

            openerUser = user;
        }

        /// <summary>
        /// Splits splitQuantity off into a clone placed right after the original, with the same
        /// owner and preparation status. For example, a line of 5 split by 2 leaves 3 and inserts a
        /// new line of 2 below it. No event is raised here.
        /// </summary>
        public virtual SplittedLine SplitLine(TicketLine line, decimal splitQuantity, bool splitLineOnFrozenTicket = false)
        {
            Require(line != null, "la línea debe ser != null");
            Require(lines.Contains(line), "La línea debe pertenecer al ticket");
            Require(splitQuantity > 0, "splitQuantity > 0");

            if(!splitLineOnFrozenTicket)
                ThrowIfFrozen();

            var lineIndex = lines.IndexOf(line);

            var newLine = line.Clone(line.Owner, true);
            newLine.Quantity = splitQuantity;
            line.Quantity = line.Quantity - splitQuantity;

            lines.Insert(lineIndex + 1, newLine);

            return new SplittedLine(line, newLine);
        }

        /// <summary>
        /// A manual discount replaces an offer, so the offer and the discounts it produced are
        /// cleared together. A line without an offer is untouched.
        /// </summary>
        private void RemoveAppliedOfferIfNeeded(TicketLine line)
        {
            if(!ReferenceEquals(line.AppliedOffer, AppliedOffer.Null))
            {
                line.AppliedOffer = AppliedOffer.Null;
                line.DiscountRateValue = DiscountValue.Null;
                line.CashDiscountValue = DiscountValue.Null;
            }
        }

        /// <summary>
        /// Replaces any existing notes rather than appending.
        /// </summary>
        public virtual void AddNote(TicketLine line, string text)
        {
            Require(line != null, "la línea debe ser != null");
            ThrowIfFrozen();

            line.Notes = text;
        }

        /// <summary>
        /// Changes the course of any line of any status, with no event.
        /// </summary>
        public virtual void SetPreparationOrder(TicketLine line, PreparationOrder order)
        {
            Require(line != null, "la línea debe ser != null");

            ThrowIfFrozen();

            line.PreparationOrder = order;
        }

        /// <summary>
        /// Searches all lines, cancelled ones included, and throws instead of returning null when
        /// the id is unknown.
        /// </summary>
        public virtual TicketLine GetLineById(int ticketLineId)
        {
            var line = lines.FirstOrDefault( x => x.Id == ticketLineId);
            if(line == null)
                throw new TicketLineNotFoundException(Id, ticketLineId);

            return line;
        }

        /// <summary>
        /// Fills in missing cost prices, or recomputes all of them when forceUpdate is true.
        /// Cancelled lines are included, and each line receives the whole raw list along with the
        /// provider. The selection is copied with ToList before any line is updated.
        /// </summary>
        public virtual void CalculateCostPrices(ICostPriceProvider provider, bool forceUpdate = false)
        {
            lines.Where(x => !x.UnitCostPrice.HasValue | forceUpdate)
                 .ToList()
                 .ForEach(x => x.UpdateCostPrice(lines, provider));
        }
        #endregion
        #endregion

        #region IMovementOrigin members
        /// <summary>
        /// Stock movements refer back to the ticket by its persistent Id.
        /// </summary>
        int IMovementOrigin.GetSourceId()
        {
            return Id;
        }

        /// <summary>
        /// Always reports a sale, including for a ticket turned into a refund by Invert.
        /// </summary>
        public MovementType GetMovementType()
        {
            return MovementType.Sale;
        }
        #endregion

        #region Frozen
        /// <summary>
        /// Turns the ticket in place into its own refund. Every line is inverted, payments are
        /// rebuilt with negated amounts, ticket offers are inverted and the cash discount is
        /// negated. For example, a cash discount of 5 by user 7 becomes -5, still attributed to
        /// user 7.
        /// </summary>
        public void Invert()
        {
            ThrowIfFrozen();

            lines.Each(x => x.Invert());
            // Amounts are negated, and card transactions are not carried into the inverted
            // payments.
            var payments = this.payments.Select(x => new DocumentPayment(x.Pos, x.Date, x.Method, -x.PaidAmount, -x.ChangeAmount, -x.TipAmount, x.ExtraInformation, null)).ToArray();
            // The rebuilt payments replace the old ones through Clear and then Add on the same
            // Payments object.
            this.payments.Clear();
            this.payments.Add(payments.ToArray());

            appliedTicketOffers.InvertAll();

            // Only the cash discount changes sign. The rate discount stays as it is.
            cashDiscountValue = new DiscountValue(-1 * CashDiscount, CashDiscountUserId);
        }

        #region Lines
        /// <summary>
        /// Adds a line from the ticket's current price list. Products or add-ins priced under
        /// another list are rejected, since a price list change may have happened meanwhile. An
        /// owner, when given, must already be on this ticket.
        /// </summary>
        public virtual TicketLine AddLine(int userId, int warehouseId, SoldProduct soldProduct, SoldProduct[] addins,
            decimal quantity, TicketLine owner, string notes, bool compactLines, string couponCode,
            RemovedIngredient[] removedIngredients, int? seatNumber)
        {
            if (owner != null)
                AssertAreOwnLines(owner);

            ThrowIfFrozen();

            if (soldProduct.PriceListId != PriceList.Id || addins.Any(x => x.PriceListId != PriceList.Id))
                throw new InvalidPriceListException(Localize.Text(Res.Msg.MSG_PRICE_LIST_TYPE_HAS_CHANGED));

            return AddLineToTicket(userId, warehouseId, this, soldProduct, addins, quantity, owner, notes, compactLines, couponCode, false, removedIngredients, seatNumber);
        }

        /// <summary>
        /// Merges this ticket into the target while keeping the source prices, and raises no join
        /// event.
        /// </summary>
        public virtual void ReopenTo(Ticket target)
        {
            DoJoin(target, true);
        }

        /// <summary>
        /// Merges this ticket's lines, payments and header data into the target, then raises the
        /// join event. The source keeps its lines, and it loses only the card transactions on its
        /// payments.
        /// </summary>
        public virtual void JoinTo(Ticket target, bool keepSourcePricesWhenUsingSaleCenterPriceLists, PosBase pos, User user)
        {
            DoJoin(target, keepSourcePricesWhenUsingSaleCenterPriceLists);

            DomainEvents.Raise(new TicketsJointEvent(this, target, pos, user));
        }

        /// <summary>
        /// The target may be joined when it has no service charge, the same charge as the source,
        /// or exactly the default charge built from the workplace settings. Any other combination
        /// throws.
        /// </summary>
        private void AssertServiceChargeCanBeJoined(Ticket target, Ticket source, ServiceChargeSettings defaultServiceCharge)
        {
            if (Equals(target.AppliedServiceCharge, AppliedServiceCharge.Null)
                || Equals(target.AppliedServiceCharge, source.AppliedServiceCharge)
                || Equals(target.AppliedServiceCharge, AppliedServiceCharge.Create(defaultServiceCharge)))
                return;

            throw new DomainException(
                Localize.Text(Res.Msg.MSG_TICKET_CANNOT_BE_JOINED_BY_DIFFERENT_SERVICE_CHARGE));
        }

        /// <summary>
        /// Validates that the two tickets are compatible, then copies header data, the price list
        /// choice, offers, every line, diners, minimum amount, customer, loyalty data, name,
        /// payments and service charge onto the target. The source is mostly read, not emptied.
        /// </summary>
        private void DoJoin(Ticket target, bool keepSourcePricesWhenUsingSaleCenterPriceLists)
        {
            ThrowIfFrozen();

            if (target.IsFrozen)
                throw new FrozenTicketException(target.Id);

            // A customer on only one side is accepted. Two different customers are not.
            if (target.Customer != null && Customer != null && Customer.Id != target.Customer.Id)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_TICKET_CANNOT_BE_JOINED_BY_CUSTOMER));

            // Loyalty data may come from at most one side.
            if (target.LoyaltyInfo != null && LoyaltyInfo != null)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_TICKET_CANNOT_BE_JOINED_BY_LOYALTY_INFO));

            AssertServiceChargeCanBeJoined(target, this, OpenerPos.Workplace.ServiceChargeSettings);

            // A ticket not yet in use takes over the source's ticket-level discounts. A ticket in
            // use keeps its own.
            if (!target.IsInUse)
            {
                target.CashDiscountValue = CashDiscountValue;
                target.DiscountRateValue = DiscountRateValue;
                target.AppliedNamedDiscount = AppliedNamedDiscount;
            }

            // A preparation number is carried over only if the target has none.
            if (target.PreparationNumber == null && PreparationNumber != null)
                target.preparationNumber = this.PreparationNumber;

            // Maps each source product to the matching product of the target's price list,
            // optionally keeping source prices when both follow a sale centre list.
            var translation = SoldProductTranslation.Create(this, target, keepSourcePricesWhenUsingSaleCenterPriceLists);

            // If the source used a customer or user list and the target still follows its sale
            // centre, the target switches to the source's list in customer mode.
            if (this.UsePriceList != UsePriceList.FromSaleCenter && target.UsePriceList == UsePriceList.FromSaleCenter)
                target.UseCustomerPriceList(this.PriceList);

            // Offers are merged as a set, so offers both tickets already have are not duplicated.
            target.offers.AddAll(this.offers);

            TicketLine headerLine = null;

            var createdLines = new List<TicketLine>();

            // Iterates the raw list, so cancelled source lines are recreated on the target as
            // well.
            foreach (var line in lines)
            {
                var product = translation.Translate(line.Product, SaleFormatRole.Main);
                var addins = line.Addins.Select(a => translation.Translate(a, SaleFormatRole.Addin)).ToArray();
                // The owner is the most recently joined menu header. This relies on menu items
                // following their header in the source order.
                var owner = product.Type == SoldProductType.MenuItem ? headerLine : null;
                // Lines are never compacted during a join, and each is flagged as coming from
                // another ticket in the line added event.
                var joinedLine = AddLineToTicket(line.UserId, line.WarehouseId, target, product, addins, line.Quantity, owner, line.Notes, false, line.ConsumedCouponCode, true, line.RemovedIngredients, line.SeatNumber);

                // Discounts, course, preparation state, offer and named discount are copied
                // verbatim after creation, overriding what AddLineToTicket set up.
                joinedLine.CashDiscountValue = line.CashDiscountValue;
                joinedLine.DiscountRateValue = line.DiscountRateValue;
                joinedLine.PreparationOrder = line.PreparationOrder;
                joinedLine.PreparationStatus = line.PreparationStatus;
                joinedLine.AppliedOffer = line.AppliedOffer;
                joinedLine.AppliedNamedDiscount = line.AppliedNamedDiscount;
                joinedLine.IsValidForKds = line.IsValidForKds;

                if (line.HasBeenPrinted)
                    joinedLine.Printed();

                // A cancelled source line is recreated and then cancelled, keeping its cancelling
                // user, or its creator if none was recorded.
                if (line.IsCancelled)
                    joinedLine.Cancelled(line.CancelUserId ?? line.UserId, line.CancelReason);

                // Remembered so that the menu items following this header can be attached to it.
                if (joinedLine.Type == SoldProductType.MenuHeader)
                    headerLine = joinedLine;

                createdLines.Add(joinedLine);
            }

            // Lets the translation finish its work once all lines exist on the target.
            translation.Complete(this, createdLines);

            var companion1 = target.TableCompanions;
            var companion2 = TableCompanions;
            // Companions are added, with a missing side counted as 0. They stay null only when
            // both sides are null.
            if (companion1 != null || companion2 != null)
                target.TableCompanions = (companion1 ?? 0) + (companion2 ?? 0);

            // For example, minimums of 40 and 20 give the target 60.
            target.MinRequiredAmount += MinRequiredAmount;

            // The source's customer fills only an empty target. DoJoin has already rejected two
            // different customers.
            if (target.customer == null)
                target.customer = this.customer;

            // Cloned, so the two tickets do not share one loyalty object.
            if (target.loyaltyInfo == null && LoyaltyInfo != null)
                target.loyaltyInfo = LoyaltyInfo.Clone();

            // For example, a target named "12" and a source named "Terrace" end up as "Terrace". A
            // target named "Terrace" keeps its name. An empty target takes the source's name even
            // if that is empty as well.
            if (string.IsNullOrEmpty(target.FriendlyName) || (IsAutoGeneratedFriendlyName(target.FriendlyName) && !string.IsNullOrEmpty(this.FriendlyName)))
                target.SetFriendlyName(this.FriendlyName);

            #region Copiar pagos
            if (Payments.Any())
            {
                // Each payment is cloned, so the target's payment list does not share entries with
                // the source's.
                target.Payments.Add(this.Payments.Select(p => p.Clone()).ToArray());
                // Card transactions stay only on the copied payments in the target, so a
                // transaction is not held by both tickets.
                this.payments.RemoveCardTransactions();
            }
            #endregion

            // The service charge is copied last. The check above has already ensured the target's
            // charge is none, the same as the source's, or the default.
            target.ApplyServiceCharge(AppliedServiceCharge);
        }

        /// <summary>
        /// True only for names made entirely of digits. An empty name does not match, because the
        /// pattern needs at least one digit.
        /// </summary>
        private bool IsAutoGeneratedFriendlyName(string friendlyName)
        {
            return Regex.IsMatch(friendlyName, @"^\d+$");
        }

        /// <summary>
        /// Creates the line on the given ticket, which may be another ticket when joining. It
        /// places the line, optionally merges it into the previous visible line, stamps the
        /// creation date and raises the line added event.
        /// </summary>
        private static TicketLine AddLineToTicket(int userId, int warehouseId, Ticket ticket, SoldProduct soldProduct,
            SoldProduct[] addins, decimal quantity, TicketLine owner, string notes, bool compactLines,
            string couponCode, bool isLineFromOtherTicket, RemovedIngredient[] removedIngredients, int? seatNumber)
        {
            // A line with a coupon must have a quantity of exactly 1 or -1.
            Require(string.IsNullOrEmpty(couponCode) || (couponCode.Length > 0 && quantity.IsIn(1m, -1m)), "Si añade una línea con cupón la cantidad debería ser 1 ó -1");
            // The owner is checked by reference in the raw list, so it must be the target ticket's
            // own header object.
            Require(owner == null || ticket.lines.Any(x => ReferenceEquals(x, owner)), "Debe existir el owner de la línea cuando owner es != null");

            // Compared after compaction to tell whether a new line was kept or merged away.
            var originalLinesCount = ticket.lines.Count;

            // A child always takes its owner's seat, and the requested seat is then ignored.
            var line = new TicketLine(userId, warehouseId, soldProduct, addins, quantity, owner)
                           {
                               Notes = notes,
                               ConsumedCouponCode = couponCode,
                               SeatNumber = owner != null ? owner.SeatNumber : seatNumber
                           };

            line.SetRemovedIngredients(removedIngredients);

            // The line is inserted before compaction because the compacter requires it to be among
            // the ticket's visible lines.
            InsertLineInPlace(ticket, line);

            // For example, adding 2 of a product right after a compatible line of 3 merges them.
            // The returned line is the existing one, now holding 5.
            var insertedLine = compactLines
                                   ? new TicketLinesCompacter().CompactToPreviousLine(ticket, line)
                                   : line;

            // Compaction removes the new line, so an unchanged count means the quantity was merged
            // into an existing line.
            var productHasBeenAdded = ticket.lines.Count > originalLinesCount;

            // The first line added stamps the creation date if none is set.
            SetCreationDateIfNeeded(ticket);

            // The event carries the quantity of the new line, not the merged total, together with
            // whether a line was actually added.
            DomainEvents.Raise(new TicketLineAddedEvent(ticket, insertedLine, productHasBeenAdded, line.Quantity, isLineFromOtherTicket, compactLines));

            // When no lines remain, null is returned instead of the line.
            return ticket.lines.Count == 0 ? null : insertedLine;
        }

        /// <summary>
        /// Lines without an owner are appended at the end of the raw list.
        /// </summary>
        private static void InsertLineInPlace(Ticket ticket, TicketLine line)
        {
            if (line.Owner == null)
            {
                ticket.lines.Add(line);
                return;
            }
            
            // A child goes after the last line already owned by the same header, or directly after
            // the header if it has none yet. This keeps each menu as a contiguous block.
            var relatedLine = ticket.lines.LastOrDefault(x => x.Owner == line.Owner) ?? line.Owner;
            // The index comes from the raw list, so cancelled lines also count when placing a
            // child.
            ticket.lines.Insert(ticket.lines.IndexOf(relatedLine) + 1, line);
        }

        /// <summary>
        /// Static so that AddLineToTicket can stamp the target ticket during a join. The time is
        /// truncated to whole seconds.
        /// </summary>
        private static void SetCreationDateIfNeeded(Ticket ticket)
        {
            if (!ticket.CreationDate.HasValue)
                ticket.SetCreationDate(SystemTime.NowTruncToSeconds());
        }

        /// <summary>
        /// Assigns a seat to an unordered line, keeping each menu on one seat. The seat must be
        /// positive or null.
        /// </summary>
        public void SetLineSeatNumber(TicketLine line, int? seatNumber)
        {
            Require(seatNumber == null || seatNumber > 0, "El número de asiento debe ser mayor que 0 o nulo");

            ThrowIfFrozen();

            if (line.Status != TicketLineStatus.New)
                throw new InvalidTicketLineStateException(line.Id, line.Status,
                                                          Localize.Text(
                                                              Res.Msg.MSG_CANNOT_CHANGE_SEAT_NUMBER_OF_ORDERED_LINE));
            switch (line.Type)
            {
                case SoldProductType.MenuHeader:
                    line.SeatNumber = seatNumber;
                    // A header's seat propagates to all of its children.
                    GetMenuLinesOrMenuHeaderFrom(line).Each(l => l.SeatNumber = seatNumber);
                    break;

                case SoldProductType.MenuItem:
                    // A menu item always takes its header's seat. The requested seat is ignored.
                    line.SeatNumber = line.Owner.SeatNumber;
                    break;

                case SoldProductType.Standard:
                    line.SeatNumber = seatNumber;
                    break;

                default:
                    throw new ArgumentException("No existe líneas de tipo {0}".F(line.Type.GetDescription()));
            }
        }
        #endregion

        #region Offers

        /// <summary>
        /// Exposes the set without letting callers modify it.
        /// </summary>
        public IEnumerable<Offer> Offers => offers.AsEnumerable();

        #region Tips
        /// <summary>
        /// Read from the opener POS's workplace on every call, so it decides whether SetTipSettings
        /// and Clone may apply fixed tip settings.
        /// </summary>
        public TipSettingsMode TipSettingsMode { get { return OpenerPos.Workplace.TipSettingsMode; } }
        #endregion

        /// <summary>
        /// Replaces the whole set of ticket offers and raises a change event. There is no frozen
        /// check.
        /// </summary>
        public virtual void SetOffers(IEnumerable<Offer> newOffers)
        {
            // Only offers applied at ticket level may be attached.
            Require(newOffers.All(x => x.ApplicationMode == OfferApplicationMode.SelectedCustomerOrTickets), "Las ofertas asociadas no son del tipo adecuado");
            offers.Clear();
            offers.AddAll(newOffers.ToList());

            DomainEvents.Raise(new TicketOffersChangedEvent(this));
        }
        #endregion

        /// <summary>
        /// Overwrites any existing creation date, unconditionally. There is no frozen check, which
        /// Clone and SetCreationDateIfNeeded rely on.
        /// </summary>
        public virtual void SetCreationDate(DateTime dateTime)
        {
            creationDate = dateTime;
        }

        /// <summary>
        /// Changes the creation date of one line of this ticket. Unlike the ticket-level overload,
        /// this one refuses frozen tickets.
        /// </summary>
        public virtual void SetCreationDate(TicketLine line, DateTime dateTime)
        {
            Require(lines.Contains(line), "La línea debe pertenecer al ticket");

            ThrowIfFrozen();
            line.SetCreationDate(dateTime);
        }

        /// <summary>
        /// Stores any value, including null or empty, without checks.
        /// </summary>
        public void SetFriendlyName(string friendlyName)
        {
            this.friendlyName = friendlyName;
        }

        #region Blockers
        /// <summary>
        /// Replaces any POS already blocking the ticket.
        /// </summary>
        public void BlockedByPos(PosBase pos)
        {
            Require(pos != null, "El TPV no puede ser nulo");
            ThrowIfFrozen();

            blockerPos = pos;
        }

        public void UnblockedByPos()
        {
            // Not being blocked is a no-op even on a frozen ticket, which Freeze relies on.
            if (blockerPos != null)
            {
                ThrowIfFrozen();
                blockerPos = null;
            }
        }
        #endregion

        #region Ownership
        /// <summary>
        /// Replaces any user that had already claimed the ticket.
        /// </summary>
        public void ClaimedBy(User user)
        {
            Require(user != null, "El usuario no puede ser nulo");
            ThrowIfFrozen();

            currentUser = user;
        }

        /// <summary>
        /// Throws on a frozen ticket even when no user holds it, unlike UnblockedByPos.
        /// </summary>
        public void ReleasedByUser()
        {
            ThrowIfFrozen();

            currentUser = null;
        }
        #endregion

        /// <summary>
        /// Physically deletes lines that are already cancelled, without a frozen check and without
        /// an event.
        /// </summary>
        public void PurgeCancelledLines(IEnumerable<TicketLine> cancelledLines)
        {
            Require(cancelledLines.All(line => lines.Contains(line)), "Todas las líneas canceladas deben pertenecer al ticket");
            Require(cancelledLines.All(line => line.IsCancelled), "Todas las líneas deben estar canceladas");

            foreach (var cancelledLine in cancelledLines)
                lines.Remove(cancelledLine);
        }

        /// <summary>
        /// The single frozen guard used by the commands, reporting the ticket id.
        /// </summary>
        private void ThrowIfFrozen()
        {
            if (IsFrozen)
                throw new FrozenTicketException(Id);
        }

        /// <summary>
        /// Membership is checked against the raw list, so cancelled lines count as belonging to the
        /// ticket.
        /// </summary>
        public void AssertAreOwnLines(params TicketLine[] lines)
        {
            foreach (var line in lines)
                Check.Assert(this.lines.Contains(line), $"La línea {line} no pertenece a este ticket");
        }
        #endregion

        #region Delete
        /// <summary>
        /// Deleting only announces the fact. The ticket's state is left untouched.
        /// </summary>
        public void Deleted()
        {
            DomainEvents.Raise(new TicketDeletedEvent(this));
        }

        public override string ToString()
        {
            return $"Ticket/{Id}";
        }
        #endregion

        /// <summary>
        /// For example, a minimum of 60 with a net of 45 throws. A net of 60 or more, or a minimum
        /// of 0 on a non-negative net, passes.
        /// </summary>
        public void EnsureMinRequiredAmount()
        {
            // Refunds, where the net is negative, skip the minimum-amount rule.
            if(Amount.Net < 0)
                return;

            if (MinRequiredAmount > Amount.Net)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CLOSE_DOCUMENT_WITHOUT_MIN_REQUIRED_AMOUNT, MinRequiredAmount));
        }

        /// <summary>
        /// Serves part of an order line that has no owner, keeps the served quantity on this
        /// ticket, and returns the unserved remainder as a detached clone. For example, serving 0
        /// of 5 removes the line and returns a clone of 5. Serving 5 of 5, or more, leaves the line
        /// unchanged and returns nothing.
        /// </summary>
        public Maybe<TicketLine> ServeInternalLine(SalesOrder order, int orderLineId, decimal quantity)
        {
            if (!Equals(order.Ticket, this))
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SERVE_LINES_THAT_ARENT_FROM_ORDER));

            // The order line id must exist exactly once among all lines, including cancelled ones.
            var line = lines.Single(x => x.Id == orderLineId);
            // Menu lines cannot be served partly. Only lines without an owner are served.
            if (line.Owner != null)
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SERVE_MENU_LINES));

            // Computed before the line is changed, so it reflects the quantity originally ordered.
            var pendingQuantity = line.Quantity - quantity;

            // Serving 0 removes the line. Serving less than ordered shrinks it. For example,
            // ordering 5 and serving 3 leaves 3 on this ticket and returns a pending clone of 2,
            // which is not added to any ticket here.
            if (quantity == 0)
            {
                lines.Remove(line);
            }
            else if (quantity < line.Quantity)
            {
                line.Quantity = quantity;
            }

            if (pendingQuantity <= 0)
                return Maybe<TicketLine>.Empty;

            return CreatePendingLine(line, pendingQuantity);
        }

        /// <summary>
        /// The clone has no owner and keeps the preparation status of the served line.
        /// </summary>
        private TicketLine CreatePendingLine(TicketLine line, decimal pendingQuantity)
        {
            var pendingLine = line.Clone(null, true);
            pendingLine.Quantity = pendingQuantity;

            return pendingLine;
        }

        /// <summary>
        /// One-way within this class: nothing here turns offers back on.
        /// </summary>
        public void DisableOffers()
        {
            enableOffers = false;
        }

        private AbstractAmount GetWithoutDiscounts(Func<AbstractAmount> getter)
        {
            // The discounts are cleared only for the duration of the getter. The result is
            // memoized so that restoring the fields in the finally block cannot change the
            // returned amount.
            var discountRateValue = this.discountRateValue;
            var cashDiscountValue = this.cashDiscountValue;

            try
            {
                this.discountRateValue = DiscountValue.Null;
                this.cashDiscountValue = DiscountValue.Null;

                // The getter runs while both ticket-level discounts are cleared, so a dynamic
                // amount read later would otherwise see them again.
                return new MemoizedAmount(getter());
            }
            finally
            {
                this.discountRateValue = discountRateValue;
                this.cashDiscountValue = cashDiscountValue;
            }
        }

        #region DisputValues
        /// <summary>
        /// The cash value of the rate discount alone. It is the total with the rate cleared minus
        /// the total with it applied. For example, 100 without the rate and 90 with 10% gives 10.
        /// The field is written directly, so the named discount is not touched.
        /// </summary>
        public virtual decimal DiscountPercentageInCash
        {
            get
            {
                var drv = DiscountRateValue;
                discountRateValue = DiscountValue.Null;
                var total = Amount.Total;
                discountRateValue = drv;

                return total - Amount.Total;
            }
        }

        /// <summary>
        /// Only a positive rate counts, since the rate setter keeps it between 0 and 1.
        /// </summary>
        public virtual bool HasDiscountRate
        {
            get { return discountRateValue.Value > 0; }
        }

        /// <summary>
        /// Checked with != rather than &gt; because Invert and refunds can make the cash discount
        /// negative.
        /// </summary>
        public virtual bool HasCashDiscount
        {
            get { return cashDiscountValue.Value != 0; }
        }

        public virtual decimal DiscountPercentage
        {
            get { return discountRateValue.Value * 100; }
        }
        #endregion

        #region Named Discount
        /// <summary>
        /// Never returns null. A missing discount reads as AppliedNamedDiscount.Null.
        /// </summary>
        public AppliedNamedDiscount AppliedNamedDiscount
        {
            get { return appliedNamedDiscount ?? AppliedNamedDiscount.Null; }
            // The null discount is stored as null, and the getter maps it back to
            // AppliedNamedDiscount.Null.
            private set { appliedNamedDiscount = (AppliedNamedDiscount.Equals(value, AppliedNamedDiscount.Null)) ? null : value; }
        }
        #endregion

        public decimal CashDiscount
        {
            get { return cashDiscountValue.Value; }
        }
        /// <summary>
        /// Null when the cash discount is zero, because the setters drop the user in that case.
        /// </summary>
        public int? CashDiscountUserId
        {
            get { return cashDiscountValue.UserId; }
        }

        public decimal DiscountRate
        {
            get { return discountRateValue.Value; }
        }
        #region CashDiscountRate
        public virtual decimal CashDiscountRate
        {
            get
            {
                if (Amount.Total + CashDiscountValue.Value == 0)
                    return 0;

                // This is the cash discount as a share of the amount before it was subtracted. For
                // example, a total of 90 after a cash discount of 10 gives 10 / 100 = 0.1. A zero
                // base returns 0 to avoid dividing by zero.
                return CashDiscountValue.Value / (Amount.Total + CashDiscountValue.Value);
            }
        }
        #endregion

        public int? DiscountRateUserId
        {
            get { return discountRateValue.UserId; }
        }
        /// <summary>
        /// Setting the current value again is a no-op without an event. Setting 0 clears the user
        /// id. Going through the property also drops a cash-mode named discount.
        /// </summary>
        public virtual void SetCashDiscount(decimal value, int? userId = null)
        {
            ThrowIfFrozen();

            if (cashDiscountValue.Value == value)
                return;

            this.CashDiscountValue = new DiscountValue(value, value == 0 ? null : userId);

            DomainEvents.Raise(new TicketDiscountChangedEvent(this));
        }

        /// <summary>
        /// Same behaviour as SetCashDiscount, and the property setter additionally rejects values
        /// outside 0 to 1.
        /// </summary>
        public virtual void SetDiscountRate(decimal value, int? userId)
        {
            ThrowIfFrozen();

            if (discountRateValue.Value == value)
                return;

            this.DiscountRateValue = new DiscountValue(value, value == 0 ? null : userId);

            DomainEvents.Raise(new TicketDiscountChangedEvent(this));
        }

        public DiscountValue CashDiscountValue
        {
            get { return cashDiscountValue; }
            private set
            {
                cashDiscountValue = value;
                // Setting a raw cash value drops a cash-mode named discount, so the name never
                // describes a value it did not produce.
                if (AppliedNamedDiscount.Mode == DiscountMode.Cash)
                    AppliedNamedDiscount = AppliedNamedDiscount.Null;
            }
        }

        public DiscountValue DiscountRateValue
        {
            get { return discountRateValue; }
            private set
            {
                // The rate is a fraction between 0 and 1, where 0.15 means 15%. DiscountPercentage
                // scales it by 100.
                Require(0 <= value.Value && value.Value <= 1, "El descuento debe estar entre 0 y 1");
                discountRateValue = value;
                if (AppliedNamedDiscount.Mode == DiscountMode.Rate)
                    AppliedNamedDiscount = AppliedNamedDiscount.Null;
            }
        }

        /// <summary>
        /// Replaces whatever named discount the ticket has with a ticket-type one. For example, a
        /// named rate of 10% followed by a named cash discount of 5 clears the rate and then sets
        /// the cash discount to the smaller of the net amount and 5.
        /// </summary>
        public virtual void SetNamedDiscount(NamedDiscount discount, int userId, int? authorizerId)
        {
            Require(discount != null, "El descuento no puede ser nulo");
            Require(discount.Type == NamedDiscountType.Ticket, "El tipo de descuento debe ser de Ticket");
            ThrowIfFrozen();

            RemovePreviousNamedDiscount();
            ApplyNamedDiscount(discount, userId, authorizerId);

            DomainEvents.Raise(new TicketDiscountChangedEvent(this));
        }

        /// <summary>
        /// Clears any offer on the line first, then the line's previous named discount, so the new
        /// named discount starts from a line with neither.
        /// </summary>
        public virtual void SetNamedDiscount(TicketLine line, NamedDiscount discount, int userId, int? authorizerId)
        {
            Require(line != null, "la línea debe ser != null");
            Require(discount != null, "discount debe ser != null");
            Require(discount.Type == NamedDiscountType.Line, "el tipo de descuento no es Line");
            AssertAreOwnLines(line);
            ThrowIfFrozen();

            RemoveAppliedOfferIfNeeded(line);
            RemovePreviousNamedDiscount(line);
            ApplyNamedDiscount(line, discount, userId, authorizerId);

            DomainEvents.Raise(new TicketLineDiscountChangedEvent(this, line));
        }

        /// <summary>
        /// Sets a manual cash discount on one line, replacing any offer on it. An unchanged value
        /// is a no-op without an event.
        /// </summary>
        public virtual void SetCashDiscount(TicketLine line, decimal discount, int? userId)
        {
            Require(line != null, "la línea debe ser != null");
            AssertAreOwnLines(line);
            ThrowIfFrozen();

            if (line.CashDiscount == discount)
                return;

            // A negative cash discount is accepted only when every non-cancelled line has a
            // negative quantity, that is, on a full refund.
            if (discount < 0 && Lines.Any(x => x.Quantity >= 0))
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_APPLY_NEGATIVE_DISCOUNT_TO_NO_REFUND));

            RemoveAppliedOfferIfNeeded(line);

            // A manual cash value no longer matches a cash-mode named discount, so the name is
            // dropped. A rate-mode named discount stays.
            if(line.AppliedNamedDiscount.Mode == DiscountMode.Cash)
                line.AppliedNamedDiscount = (AppliedNamedDiscount.Null);

            line.CashDiscountValue = new DiscountValue(discount, discount == 0 ? null : userId);

            DomainEvents.Raise(new TicketLineDiscountChangedEvent(this, line));
        }

        /// <summary>
        /// Sets a manual rate on a line and on its priced children. An unchanged value on the line
        /// itself is a no-op, children included.
        /// </summary>
        public virtual void SetDiscountRate(TicketLine line, decimal discount, int? userId)
        {
            Require(line != null, "la línea debe ser != null");
            AssertAreOwnLines(line);
            ThrowIfFrozen();

            if (line.DiscountRate == discount)
                return;

            RemoveAppliedOfferIfNeeded(line);

            SetDiscountRateToLine(line, discount, userId);

            // Menu children with a non-zero price get the same rate as their header. Children
            // included at no extra charge are left alone.
            lines.Where(x => Equals(x.Owner, line) && x.UnitPrice != 0).ToList().ForEach(child => SetDiscountRateToLine(child, discount, userId));

            DomainEvents.Raise(new TicketLineDiscountChangedEvent(this, line));
        }

        /// <summary>
        /// Drops only a rate-mode named discount, since the cash side of the line is untouched. A
        /// zero rate is stored without a user.
        /// </summary>
        private static void SetDiscountRateToLine(TicketLine line, decimal discount, int? userId)
        {
            if (line.AppliedNamedDiscount.Mode == DiscountMode.Rate)
                line.AppliedNamedDiscount = AppliedNamedDiscount.Null;

            line.DiscountRateValue = new DiscountValue(discount, discount == 0 ? null : userId);
        }

        private void ApplyNamedDiscount(NamedDiscount discount, int userId, int? authorizerId)
        {
            switch (discount.Mode)
            {
                case DiscountMode.Rate:
                    // The field is set directly, bypassing the setter, so the named discount
                    // assigned just below is not cleared by it.
                    discountRateValue = new DiscountValue(discount.RateOrCash, userId);
                    break;
                case DiscountMode.Cash:
                    // A named cash discount is capped at the current net amount.
                    cashDiscountValue = new DiscountValue(Math.Min(Amount.Net, discount.RateOrCash), userId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Assigned last, through the property, so the Null check in its setter stores the new
            // discount.
            AppliedNamedDiscount = new AppliedNamedDiscount(discount.Id, discount.Code, discount.Mode, authorizerId);
        }

        /// <summary>
        /// Undoes only the discount field that the current named discount produced, and then
        /// forgets the name. Without a named discount nothing changes.
        /// </summary>
        private void RemovePreviousNamedDiscount()
        {
            if (Equals(AppliedNamedDiscount, AppliedNamedDiscount.Null))
                return;

            switch (AppliedNamedDiscount.Mode)
            {
                case DiscountMode.Rate:
                    // The fields are cleared directly for the same reason: going through the
                    // setters would reset the named discount before this method does.
                    discountRateValue = DiscountValue.Null;
                    break;
                case DiscountMode.Cash:
                    cashDiscountValue = DiscountValue.Null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Cleared for every mode, after the matching value was reset above.
            AppliedNamedDiscount = AppliedNamedDiscount.Null;
        }

        /// <summary>
        /// Applies a line-type named discount. A rate also goes to the priced children of the line,
        /// while a cash amount stays on the line itself.
        /// </summary>
        private void ApplyNamedDiscount(TicketLine line, NamedDiscount discount, int userId, int? authorizerId)
        {
            switch (discount.Mode)
            {
                case DiscountMode.Rate:
                    ApplyNamedDiscountRateToLine(line, discount, userId, authorizerId);
                    // Priced children of the line also receive the named rate, matching
                    // SetDiscountRate.
                    lines.Where(x => Equals(x.Owner, line) && x.UnitPrice != 0).ToList().ForEach(child => ApplyNamedDiscountRateToLine(child, discount, userId, authorizerId));
                    break;
                case DiscountMode.Cash:
                    // The amount is clamped toward the line total by sign. For example, a positive
                    // line of 8 with a discount of 10 gets 8. A refund line of -8 with a discount
                    // of 10 gets max(-8, -10) = -8.
                    var cashDiscount = line.Quantity >= 0
                        ? Math.Min(line.TotalAmount, discount.RateOrCash)
                        : Math.Max(line.TotalAmount, (-1 * discount.RateOrCash));
                    line.CashDiscountValue = new DiscountValue(cashDiscount, userId);
                    line.AppliedNamedDiscount = new AppliedNamedDiscount(discount.Id, discount.Code, discount.Mode, authorizerId);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// The rate and the name are written together, so the line never shows one without the
        /// other.
        /// </summary>
        private static void ApplyNamedDiscountRateToLine(TicketLine line, NamedDiscount discount, int userId, int? authorizerId)
        {
            line.DiscountRateValue = new DiscountValue(discount.RateOrCash, userId);
            line.AppliedNamedDiscount = new AppliedNamedDiscount(discount.Id, discount.Code, discount.Mode, authorizerId);
        }

        /// <summary>
        /// Without a named discount on the line this does nothing, leaving manual discounts in
        /// place.
        /// </summary>
        private void RemovePreviousNamedDiscount(TicketLine line)
        {
            if (Equals(line.AppliedNamedDiscount, AppliedNamedDiscount.Null)) return;

            switch (line.AppliedNamedDiscount.Mode)
            {
                case DiscountMode.Rate:
                    line.DiscountRateValue = DiscountValue.Null;
                    // Only the rate discount is removed from the children. A cash discount belongs
                    // to the header line alone.
                    lines.Where(x => Equals(x.Owner, line) && x.UnitPrice != 0).ToList().ForEach(child => child.DiscountRateValue = DiscountValue.Null);
                    break;
                case DiscountMode.Cash:
                    line.CashDiscountValue = DiscountValue.Null;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #region Loyalty Program
        /// <summary>
        /// Attaches a loyalty member and rewards, replacing any existing loyalty data, and raises
        /// an added event.
        /// </summary>
        public void AddLoyaltyInfo(string memberId, Reward[] rewards, int userId)
        {
            ThrowIfFrozen();
            // The earlier loyalty info is removed through RemoveLoyaltyInfo so its removal event
            // is still raised.
            if (loyaltyInfo != null)
                RemoveLoyaltyInfo(userId);

            loyaltyInfo = new LoyaltyInfo(memberId, rewards);
            DomainEvents.Raise(new LoyaltyInfoAddedEvent(this, userId));
        }

        /// <summary>
        /// The removal event is raised even when there was no loyalty data, carrying null as the
        /// removed value.
        /// </summary>
        public void RemoveLoyaltyInfo(int userId)
        {
            ThrowIfFrozen();
            LoyaltyInfo removedLoyaltyInfo = loyaltyInfo;
            loyaltyInfo = null;
            DomainEvents.Raise(new LoyaltyInfoRemovedEvent(this, userId, removedLoyaltyInfo));
        }

        public bool HasLoyaltyInfo
        {
            get { return loyaltyInfo != null; }
        }

        /// <summary>
        /// Fails when the ticket has no loyalty data rather than returning an empty text.
        /// </summary>
        public string LoyaltyInfoPrinterText
        {
            get
            {
                Require(loyaltyInfo != null, "No se puede obtener el texto de impresión de fidelización de un ticket que no pertenece al programa de fidelización");
                return loyaltyInfo.PrinterText;
            }
        }

        /// <summary>
        /// Hands the printer text to the loyalty data. There is no frozen check, so this also works
        /// on frozen tickets.
        /// </summary>
        public void LoyaltyInfoSubmitted(string printerText)
        {
            Require(loyaltyInfo != null, "No se puede asignar un texto si no hay loyaltyInfo");
            Require(printerText != null, "El texto de la impresora no puede ser nulo");
            loyaltyInfo.Submitted(printerText);
        }
        #endregion

        #region Offers
        /// <summary>
        /// Records the offer at ticket level and writes its rate and cash discounts onto each
        /// affected line. The frozen bypass flag is passed on to every per-line call.
        /// </summary>
        public virtual void ApplyOffer(OfferApplication application, bool applyOfferOnFrozenTicket = false)
        {
            Require(application != null, "La aplicación de la oferta no puede ser nula");
            // An offer must affect at least one line.
            Require(application.AffectedLines.Any(), "No se puede aplicar una promoción que no afecta a ninguna línea");

            if (!applyOfferOnFrozenTicket)
                ThrowIfFrozen();

            // The offer is recorded on the ticket before its discounts are written on each
            // affected line.
            appliedTicketOffers.Apply(application.OfferId);

            foreach (var offerApplicationLine in application.AffectedLines)
            {
                ApplyOffer(offerApplicationLine.TicketLine, application.AppliedOffer, offerApplicationLine.DiscountRate, offerApplicationLine.CashDiscount, applyOfferOnFrozenTicket);
            }
        }

        /// <summary>
        /// Overwrites whatever discounts the line had, manual ones included, with the offer's
        /// values.
        /// </summary>
        private void ApplyOffer(TicketLine line, AppliedOffer appliedOffer, decimal discountRate, decimal cashDiscount, bool applyOfferOnFrozenTicket = false)
        {
            Require(line != null, "la línea debe ser != null");
            Require(appliedOffer != null, "La oferta aplicada no puede ser nula");
            AssertAreOwnLines(line);

            if (!applyOfferOnFrozenTicket)
                ThrowIfFrozen();

            line.AppliedOffer = appliedOffer;
            // Offer discounts carry no user id, which sets them apart from manual discounts.
            line.DiscountRateValue = new DiscountValue(discountRate, null);
            line.CashDiscountValue = new DiscountValue(cashDiscount, null);
        }

        /// <summary>
        /// Clears every applied offer, including those on cancelled lines because this reads the
        /// raw list, and empties the ticket-level offer record.
        /// </summary>
        public virtual void ResetAllAppliedOffers(bool resetOnFrozenTickets = false)
        {
            if (!resetOnFrozenTickets)
                ThrowIfFrozen();

            // Only lines that hold an offer are reset. Their discounts are cleared together with
            // it.
            lines.Where(x => !Equals(x.AppliedOffer, AppliedOffer.Null)).Each(
                x =>
                    {
                        x.AppliedOffer = AppliedOffer.Null;
                        x.DiscountRateValue = DiscountValue.Null;
                        x.CashDiscountValue = DiscountValue.Null;
                    });

            appliedTicketOffers.ClearAll();
        }
        #endregion

        #region Payments
        /// <summary>
        /// For example, a net of 50 accepts payments up to 50. A refund net of -20 accepts -15 but
        /// not -25.
        /// </summary>
        public bool HasValidPayments
        {
            // The payments must not go beyond the net amount in its own direction. For a sale they
            // must be at most the net. For a refund they must be at least the (negative) net.
            get { return (Amount.Net >= 0 && Payments.Amount <= Amount.Net) || (Amount.Net < 0 && Payments.Amount >= Amount.Net); }
        }

        /// <summary>
        /// Adds payments from one POS and raises an event with the table-payment flag off.
        /// </summary>
        public void AddPayments(PosBase originPos, IEnumerable<DocumentPayment> newPayments)
        {
            AddPayments(newPayments);
            DomainEvents.Raise(new TicketPaymentAddedEvent(originPos, this, newPayments, false));
        }

        /// <summary>
        /// A single payment, reported with the table-payment flag on.
        /// </summary>
        public void AddTablePayment(PosBase originPos, DocumentPayment payment)
        {
            AddPayments(payment.AsArray());
            DomainEvents.Raise(new TicketPaymentAddedEvent(originPos, this, payment.AsArray(), true));
        }

        /// <summary>
        /// The common path for both public additions. There is no frozen check, the creation date
        /// is stamped if missing, and the payments are registered with their POS after being
        /// stored.
        /// </summary>
        private void AddPayments(IEnumerable<DocumentPayment> newPayments)
        {
            Require(newPayments.Any(), "Se debe añadir al menos un pago");
            // All payments in one call must come from a single POS.
            Require(newPayments.Select(x => x.Pos).Distinct().Count() == 1, "Todos los payments deben ser de un mismo TPV");

            SetCreationDateIfNeeded(this);

            payments.Add(newPayments.ToArray());

            newPayments.RegisterInPos();
        }

        /// <summary>
        /// A params convenience overload that forwards to the enumerable version, which raises the
        /// payment event.
        /// </summary>
        public void AddPayments(PosBase originPos, params DocumentPayment[] payments)
        {
            AddPayments(originPos, payments.AsEnumerable());
        }

        /// <summary>
        /// Empties the payment list directly, without UnregisterFromPos and without an event.
        /// </summary>
        public void ClearAllPayments()
        {
            payments.Clear();
        }

        /// <summary>
        /// The payment is unregistered from its POS before it is removed from the ticket.
        /// </summary>
        public void RemovePayment(DocumentPayment payment)
        {
            payment.UnregisterFromPos();
            payments.RemovePayment(payment);
        }

        /// <summary>
        /// Delegates the freeze of the payments to the Payments object and announces it. This is
        /// independent of the ticket's own frozen state.
        /// </summary>
        public void FreezePayments(DateTime date)
        {
            payments.Freeze(date);

            DomainEvents.Raise(new TicketPaymentsFrozenEvent(this));
        }

        public void RemoveCardTransactions()
        {
            payments.RemoveCardTransactions();
        }
        #endregion

        #region Lines transactions
        /// <summary>
        /// Sends every non-cancelled line of each ticket to preparation in one event. A ticket with
        /// nothing left to notify still appears in the event with no prepared lines.
        /// </summary>
        public static void Prepare(PosBase pos, User user, params Ticket[] tickets)
        {
            Require(tickets.Any(), "Hay que preparar al menos un ticket. ¿No se te habrá olvidado incluirlos?");

            DomainEvents.Raise(
                new TicketLinesPreparedEvent(tickets.Select(ticket => new PreparedTicket(ticket, ticket.Prepare())).ToArray(), pos, user, false));
        }

        /// <summary>
        /// Prepares only the given lines, together with the menu headers or children they pull in.
        /// </summary>
        public static void Prepare(PosBase pos, User user, Ticket ticket, TicketLine[] lines)
        {
            Require(ticket != null, "Hay que preparar líneas sobre algún ticket");
            Require(lines != null, "Hay que preparar alguna línea del ticket");

            DomainEvents.Raise(
                new TicketLinesPreparedEvent(new PreparedTicket(ticket, ticket.Prepare(lines)).AsArray(), pos, user, false));
        }

        /// <summary>
        /// Re-sends already ordered lines to preparation without changing their status. The event
        /// is flagged as a repeat.
        /// </summary>
        public static void PrepareAgain(PosBase pos, User user, params Ticket[] tickets)
        {
            Require(tickets.Any(), "Hay que preparar al menos un ticket. ¿No se te habrá olvidado incluirlos?");

            DomainEvents.Raise(
                new TicketLinesPreparedEvent(tickets.Select(ticket => new PreparedTicket(ticket, ticket.PrepareAgain())).ToArray(), pos, user, true));
        }

        /// <summary>
        /// Unlike the single-ticket Prepare overload, this checks ownership up front. The protected
        /// PrepareAgain checks it again with Require.
        /// </summary>
        public static void PrepareAgain(PosBase pos, User user, Ticket ticket, TicketLine[] lines)
        {
            Require(ticket != null, "Hay que preparar líneas sobre algún ticket");
            Require(lines != null, "Hay que preparar alguna línea del ticket");

            ticket.AssertAreOwnLines(lines);

            DomainEvents.Raise(
                new TicketLinesPreparedEvent(new PreparedTicket(ticket, ticket.PrepareAgain(lines)).AsArray(), pos, user, true));
        }

        /// <summary>
        /// Requests a course across several tickets. Tickets with nothing to request are dropped,
        /// and when none remain no event is raised.
        /// </summary>
        public static void RequestOrderedItems(PosBase pos, User user, PreparationOrder order, params Ticket[] tickets)
        {
            Require(tickets.Any(), "Hay que marchar al menos un ticket. ¿No se te habrá olvidado incluirlos?");

            var preparedTickets = tickets.Select(x => new PreparedTicket(x, x.RequestOrderedItems(order))).Where(x => x.PreparedLines.Any()).ToArray();
            
            if(preparedTickets.Any())
                DomainEvents.Raise(
                    new OrderedItemsRequestedEvent(preparedTickets, pos, user, RequestOrderedItemsMode.AllCourses));
        }

        /// <summary>
        /// The given lines are grouped by course, and each course is requested and reported in its
        /// own event.
        /// </summary>
        public static void RequestOrderedItems(PosBase pos, User user, Ticket ticket, TicketLine[] lines)
        {
            Require(ticket != null, "Hay que marchar líneas sobre algún ticket");
            Require(lines != null, "Hay que marchar alguna línea del ticket");

            ticket.AssertAreOwnLines(lines);

            lines.GroupBy(x => x.PreparationOrder)
                 .Select(
                     linesByPreparationOrder =>
                     new PreparedTicket(ticket, ticket.RequestOrderedItems(linesByPreparationOrder))).ToList()
                 .ForEach(
                     preparedTicket =>
                     DomainEvents.Raise(
                         new OrderedItemsRequestedEvent(
                             preparedTicket.AsArray(),
                             pos,
                             user,
                             RequestOrderedItemsMode.SelectedCourses)));
        }

        /// <summary>
        /// Merges the per-ticket states by course. The tickets must contain at least one.
        /// </summary>
        public static IEnumerable<OrderedItemsState> GetOrderedItemsState(params Ticket[] tickets)
        {
            Require(tickets.Any(), "Hay que buscar al menos en un ticket. ¿No se te habrá olvidado incluirlos?");

            // Across tickets, a course counts as requested only if it was requested on every
            // ticket that has it.
            return tickets.SelectMany(x => x.GetOrderedItemsState()).GroupBy(x => x.Order).Select(
                    x => new OrderedItemsState(x.Key, x.All(s => s.HasBeenRequested))
                ).ToArray();
        }

        /// <summary>
        /// The parameterless overload prepares every non-cancelled line.
        /// </summary>
        protected virtual IEnumerable<PreparedLine> Prepare()
        {
            return Prepare(Lines.ToArray());
        }

        protected virtual IEnumerable<PreparedLine> Prepare(TicketLine[] linesToPrepare)
        {
            AssertAreOwnLines(linesToPrepare);
            AssertNotIncludeCancelledLines(linesToPrepare);

            // A menu header pulls in its children, and a child pulls in its header. Only lines
            // still New are prepared, so repeated calls are harmless.
            var affectedLines =
                linesToPrepare.SelectMany(line => new[] { line }.Concat(GetMenuLinesOrMenuHeaderFrom(line)))
                        .Distinct()
                        .Where(x => x.Status == TicketLineStatus.New)
                        .ToArray();

            // One timestamp is shared by all lines prepared in this call.
            var now = SystemTime.NowTruncToSeconds();
            affectedLines.Each(x => x.Prepare(now));

            // Only lines that need notifying are returned, although every affected line changes
            // status.
            return
                affectedLines.Where(x => x.PreparationMustBeNotified()).ToArray()
                    .Select(PreparedLine.All);
        }

        protected virtual IEnumerable<PreparedLine> PrepareAgain()
        {
            return PrepareAgain(Lines);
        }

        /// <summary>
        /// Returns the ordered lines that need notifying, without changing any status and without
        /// pulling in menu headers or children.
        /// </summary>
        protected virtual IEnumerable<PreparedLine> PrepareAgain(IEnumerable<TicketLine> linesToPrepareAgain)
        {
            Require(linesToPrepareAgain.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            AssertNotIncludeCancelledLines(linesToPrepareAgain);

            return linesToPrepareAgain.Where(x => x.Status != TicketLineStatus.New).Where(x => x.PreparationMustBeNotified()).Select(PreparedLine.All).ToArray();
        }

        public void StartCooking(IEnumerable<TicketLine> linesToStart)
        {
            Require(linesToStart.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            AssertNotIncludeCancelledLines(linesToStart);

            // Only lines in Prepared start cooking. Lines in any other status are ignored rather
            // than rejected.
            var affectedLines =
                linesToStart.SelectMany(line => new[] { line }.Concat(GetMenuLinesOrMenuHeaderFrom(line)))
                        .Distinct()
                        .Where(x => x.Status == TicketLineStatus.PendingPreparation)
                        .ToArray();

            // One timestamp is shared by all lines in the call. No event is raised for starting to
            // cook.
            var now = SystemTime.NowTruncToSeconds();
            affectedLines.Each(x => x.StartCooking(now));
        }

        /// <summary>
        /// Finishes cooking for lines that are pending or cooking, together with a menu's children.
        /// A child brings its header only once every other child is at least ReadyToServe, which is
        /// compared with &gt;= on the status values. An event lists the lines that need notifying.
        /// </summary>
        public void FinishCooking(IEnumerable<TicketLine> linesToFinish)
        {
            Require(linesToFinish.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            AssertNotIncludeCancelledLines(linesToFinish);

            var affectedLines =
                linesToFinish.SelectMany(
                    line => new[] {line}.Concat(GetMenuLinesOrMenuHeaderWhenMustBeMarkedAs(line, TicketLineStatus.ReadyToServe)))
                             .Distinct()
                        .Where(x => x.Status.IsIn(TicketLineStatus.PendingPreparation, TicketLineStatus.Cooking))
                        .ToArray();

            var now = SystemTime.NowTruncToSeconds();
            affectedLines.Each(x => x.FinishCooking(now));

            var affectedLinesToNotify = affectedLines.Where(x => x.PreparationMustBeNotified()).ToArray();

            if (affectedLinesToNotify.Any())
                DomainEvents.Raise(new TicketLinesCookingFinishedEvent(this, affectedLinesToNotify));
        }

        /// <summary>
        /// Serves lines that are ready to serve. The header is included under the same sibling
        /// rule, measured against Served, and only notifiable lines are reported.
        /// </summary>
        public void ServePreparation(IEnumerable<TicketLine> linesToServe)
        {
            Require(linesToServe.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            AssertNotIncludeCancelledLines(linesToServe);

            var affectedLines =
                linesToServe.SelectMany(
                    line =>
                    new[] {line}.Concat(GetMenuLinesOrMenuHeaderWhenMustBeMarkedAs(line, TicketLineStatus.Served)))
                            .Distinct().Where(x => x.Status == TicketLineStatus.ReadyToServe).ToArray();

            var now = SystemTime.NowTruncToSeconds();
            affectedLines.Each(x => x.Serve(now));

            var affectedLinesToNotify = affectedLines.Where(x => x.PreparationMustBeNotified()).ToArray();

            if (affectedLinesToNotify.Any())
                DomainEvents.Raise(new TicketLinesServedEvent(this, affectedLinesToNotify));
        }

        /// <summary>
        /// Records that served lines were accepted, with no event. Each line takes its own
        /// timestamp from a separate call.
        /// </summary>
        public void AcceptServedPreparations(IEnumerable<TicketLine> linesToAccept)
        {
            Require(linesToAccept.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            Require(linesToAccept.All(x => x.Status == TicketLineStatus.Served), "Todas las líneas tienen que estar servidas");
            // Lines whose cancellation was already accepted cannot be accepted as served.
            Require(linesToAccept.All(x => !x.PreparationStatus.CancellationAcceptedAt.HasValue), "No pueden haber líneas que tengan cancelación aceptada");

            linesToAccept.Each(x => x.AcceptPreparationServed(SystemTime.NowTruncToSeconds()));
        }

        /// <summary>
        /// Rolls back lines that have gone beyond PendingPreparation, together with their menu
        /// headers or children, and reports those that need notifying.
        /// </summary>
        public void UndoPreparation(IEnumerable<TicketLine> linesToUndo)
        {
            Require(linesToUndo.All(lines.Contains), "Todas las líneas deben pertenecer al ticket");
            AssertNotIncludeCancelledLines(linesToUndo);

            var affectedLines =
                linesToUndo.SelectMany(line => new[] { line }.Concat(GetMenuLinesOrMenuHeaderFrom(line)))
                       .Distinct().Where(x => !x.Status.IsIn(TicketLineStatus.New, TicketLineStatus.PendingPreparation))
                       .ToArray();

            affectedLines.Each(x => x.UndoPreparation());

            var affectedLinesToNotify = affectedLines.Where(x => x.PreparationMustBeNotified()).ToArray();

            if (affectedLinesToNotify.Any())
                DomainEvents.Raise(new TicketLinesUndoneEvent(this, affectedLinesToNotify));
        }

        /// <summary>
        /// Rejects any set containing cancelled lines. The message lists each such line's sale
        /// format name, with its add-ins when it has any, one line per entry.
        /// </summary>
        private void AssertNotIncludeCancelledLines(IEnumerable<TicketLine> lines)
        {
            var cancelledLines = lines.Where(x => x.IsCancelled).ToArray();

            if (cancelledLines.Any())
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_CANCELLED_LINES,
                                  String.Join("\n",
                                              cancelledLines.Select(
                                                  x =>
                                                      {
                                                          var addins = String.Join(",",
                                                                                   x.Addins.Select(a => a.SaleFormatName));
                                                          // Add-in names are appended only when the line has
                                                          // add-ins.
                                                          return !addins.Any()
                                                                     ? x.Product.SaleFormatName
                                                                     : "{0} {1}".F(x.Product.SaleFormatName,
                                                                                   Localize.Text(
                                                                                       Res.Msg.MSG_WITH_ADDIN, addins));
                                                      }))));
        }

        /// <summary>
        /// Standard lines bring nothing along. A header brings its non-cancelled children, and a
        /// menu item brings its owner.
        /// </summary>
        private IEnumerable<TicketLine> GetMenuLinesOrMenuHeaderFrom(TicketLine line)
        {
            if (line.Type == SoldProductType.Standard)
                return Enumerable.Empty<TicketLine>();

            if (line.Type == SoldProductType.MenuHeader)
                return Lines.Where(x => Equals(x.Owner, line));

            return line.Owner.AsList();
        }

        /// <summary>
        /// Used when a status change should cascade. Headers always take their children along,
        /// while children take their header only under the sibling rule below.
        /// </summary>
        private IEnumerable<TicketLine> GetMenuLinesOrMenuHeaderWhenMustBeMarkedAs(TicketLine line, TicketLineStatus newStatus)
        {
            if (line.Type == SoldProductType.Standard)
                return Enumerable.Empty<TicketLine>();

            if (line.Type == SoldProductType.MenuHeader)
                return Lines.Where(x => Equals(x.Owner, line));

            // A menu header follows a child into Finished or Served only once all of its other
            // children have reached at least that status.
            return
                (Lines.Where(x => Equals(x.Owner, line.Owner) && x.Id != line.Id).All(x => x.Status >= newStatus)
                     ? line.Owner.AsArray()
                     : Enumerable.Empty<TicketLine>());
        }

        /// <summary>
        /// Cancels the whole ticket from the kitchen's point of view. The ticket offers are
        /// cancelled and the ordered lines are marked cancelled, and the event carries the lines
        /// that needed notifying. There is no frozen check.
        /// </summary>
        public virtual void Cancel(PosBase pos, User user, CancellationSource source, string reason)
        {
            // The lines to notify are captured before cancelling, while their status is still
            // readable as ordered.
            var preparedlines = Lines.Where(x => x.Status != TicketLineStatus.New).Where(x => x.PreparationMustBeNotified()).Select(PreparedLine.All).ToArray();

            // Ticket-level offers are cancelled before the lines, and independently of whether any
            // line was ordered.
            appliedTicketOffers.CancelAll();

            // Only ordered lines are marked cancelled. New lines remain on the ticket untouched.
            Lines.Where(x => x.Status != TicketLineStatus.New).Each(x => x.Cancelled(user.Id, reason));

            DomainEvents.Raise(new TicketCancelledEvent(this, preparedlines, pos, user, source));
        }

        /// <summary>
        /// Records that the kitchen accepted the cancellation of lines already cancelled on this
        /// ticket. No event is raised.
        /// </summary>
        public virtual void AcceptPreparationCancellation(IEnumerable<TicketLine> lines)
        {
            // Cancelled lines are checked against LinesIncludingCancelled because Lines hides
            // them.
            Require(lines.All(x => x.IsCancelled), "Todas las líneas debían estar canceladas previamente");
            Require(lines.All(LinesIncludingCancelled.Contains), "Todas las líneas deben pertenecer al ticket");

            lines.Each(x => x.AcceptPreparationCancellation(SystemTime.NowTruncToSeconds()));
        }

        /// <summary>
        /// For ordered lines that were never printed. Printed ones must use CancelPrintedLine.
        /// </summary>
        public virtual void CancelLine(TicketLine line, PosBase pos, User user, string cancelReason)
        {
            ThrowIfFrozen();

            AssertAreOwnLines(line);

            if (line.HasBeenPrinted)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_LINE_BECAUSE_IT_HAS_BEEN_PRINTED_BY_ANOTHER_USER, line.Product.ProductName));

            DoCancel(line, pos, user, cancelReason);
        }

        /// <summary>
        /// For ordered lines that were printed. The split mirrors RemoveLine and RemovePrintedLine
        /// for unordered lines.
        /// </summary>
        public virtual void CancelPrintedLine(TicketLine line, PosBase pos, User user, string cancelReason)
        {
            ThrowIfFrozen();

            AssertAreOwnLines(line);

            if (!line.HasBeenPrinted)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_LINE_THAT_HAS_NOT_BEEN_PRINTED, line.Product.ProductName));

            DoCancel(line, pos, user, cancelReason);
        }

        /// <summary>
        /// Shared by both cancel commands. The line and its direct children are marked cancelled
        /// with the user and reason, and reported together with the subset the kitchen must hear
        /// about.
        /// </summary>
        private void DoCancel(TicketLine line, PosBase pos, User user, string cancelReason)
        {
            // Only ordered lines can be cancelled. Unordered ones go through RemoveLine or
            // RemovePrintedLine instead.
            if (line.Status == TicketLineStatus.New)
                throw new InvalidTicketLineStateException(Id, line.Status);
            if(line.IsCancelled)
                throw new DomainException(
                    Localize.Text(Res.Msg.MSG_CANNOT_CANCEL_LINE_THAT_HAS_ALREADY_BEEN_CANCELLED, line.Product.ProductName));
            
            // ToArray fixes the list, because the lazy selection below is built from it.
            var cancelledLines = RemoveLineAndChildren(line, true, user.Id, cancelReason).ToArray();

            var preparedLines = cancelledLines.Where(x => x.PreparationMustBeNotified()).Select(PreparedLine.All);

            DomainEvents.Raise(new TicketLinesCancelledEvent(new PreparedTicket(this, preparedLines), cancelledLines, pos, user, SaleCenterId));
        }

        /// <summary>
        /// One state per course among ordered, notifiable lines, sorted by course priority and then
        /// by name.
        /// </summary>
        protected virtual IEnumerable<OrderedItemsState> GetOrderedItemsState()
        {
            return
                Lines.Where(x => x.PreparationMustBeNotified()).Where(x => x.Status != TicketLineStatus.New).Select(
                    x => x.PreparationOrder).Distinct().OrderBy(x => x.Priority).ThenBy(x => x.Name).Select(
                        order => new OrderedItemsState(order, HasBeenRequested(order))).ToArray();
        }

        /// <summary>
        /// A course counts as requested when each of its ordered, notifiable lines was requested.
        /// It holds trivially when there are none.
        /// </summary>
        private bool HasBeenRequested(PreparationOrder order)
        {
            return Lines.Where(x => x.PreparationMustBeNotified())
                    .Where(x => Equals(x.PreparationOrder, order))
                    .Where(x => x.Status != TicketLineStatus.New)
                    .All(x => x.HasBeenRequested);
        }

        /// <summary>
        /// Requesting a course that cannot be requested is refused before any line is touched.
        /// </summary>
        protected virtual IEnumerable<PreparedLine> RequestOrderedItems(PreparationOrder order)
        {
            Require(order.CanBeRequested, "No se pueden marchar platos de un orden de preparación que no puede ser marchado");
            var linesOfOrder = Lines.Where(x => Equals(x.PreparationOrder, order)).ToArray();
            // If every line of the course was already requested, all of them are requested again.
            // Otherwise only ordered lines that have not been requested yet are requested.
            var linesToRequest = linesOfOrder.All(x => x.HasBeenRequested) ? linesOfOrder : linesOfOrder.Where(x => x.Status != TicketLineStatus.New && !x.HasBeenRequested);

            return RequestOrderedItems(linesToRequest.ToArray());
        }

        /// <summary>
        /// Stamps the request time on each line. The returned list keeps only lines with a positive
        /// quantity and at least one preparation type.
        /// </summary>
        protected virtual IEnumerable<PreparedLine> RequestOrderedItems(IEnumerable<TicketLine> linesToRequest)
        {
            // All lines requested together must share one preparation order. The public overload
            // groups by order for this reason.
            Require(linesToRequest.GroupBy(x => x.PreparationOrder).Count() <= 1, "De momento, no soportamos marchar mezcladas líneas de distintos órdenes de preparación");
            Require(linesToRequest.All(lines.Contains), "Las líneas deben pertenecer al Ticket");
            Require(linesToRequest.All(x => x.Status != TicketLineStatus.New), "No se pueden marchar líneas que no estaban pedidas a cocina");
            ThrowIfFrozen();

            linesToRequest.ToList().ForEach(x => x.Request(SystemTime.NowTruncToSeconds()));

            return linesToRequest.ToArray().Where(x => x.Quantity > 0).Where(x => x.PreparationTypes.Any()).Select(PreparedLine.All);
        }
        #endregion

        #region Sale center price list sync
        /// <summary>
        /// Follows a change of the sale centre's price list, but only while the ticket uses it. The
        /// list and ticket type are swapped without repricing the lines and without an event.
        /// </summary>
        public void SaleCenterPriceListHasChangedTo(PriceList newPriceList)
        {
            // A ticket that uses a customer or manual price list ignores changes to the
            // sale-center list.
            ThrowIfFrozen();
            if (UsePriceList != UsePriceList.FromSaleCenter)
                return;

            PriceList = newPriceList;
            TicketType = newPriceList.TicketType;
        }

        /// <summary>
        /// Records where the current price list came from, the sale centre, the customer or the
        /// user. The private setters decide whether later price list changes apply.
        /// </summary>
        public virtual UsePriceList UsePriceList { get; private set; }

        /// <summary>
        /// The public entry point adds the frozen check that the private version omits.
        /// </summary>
        public virtual void UseSaleCenterPriceList(PriceList saleCenterPriceList)
        {
            ThrowIfFrozen();
            SetSaleCenterPriceList(saleCenterPriceList, false);
        }

        /// <summary>
        /// Applies the sale centre list, reprices the lines and records the mode. Re-applying the
        /// list already in use in sale centre mode is a no-op.
        /// </summary>
        private void SetSaleCenterPriceList(PriceList saleCenterPriceList, bool resetOffersOnFrozenTickets)
        {
            // A manually chosen price list is never replaced by a sale-center or customer list.
            if (this.UsePriceList == UsePriceList.FromUser)
                return;

            if (this.UsePriceList == UsePriceList.FromSaleCenter && this.PriceList.Id == saleCenterPriceList.Id)
                return;

            SetPriceListAndUpdatePrices(saleCenterPriceList, resetOffersOnFrozenTickets);

            this.UsePriceList = UsePriceList.FromSaleCenter;
        }

        /// <summary>
        /// The public entry point adds the frozen check that the private version omits.
        /// </summary>
        public virtual void UseCustomerPriceList(PriceList customerPriceList)
        {
            ThrowIfFrozen();
            SetCustomerPriceList(customerPriceList, false);
        }

        /// <summary>
        /// Applies a customer's list unless the user chose one. Staying on the same customer list
        /// does nothing.
        /// </summary>
        private void SetCustomerPriceList(PriceList customerPriceList, bool resetOffersOnFrozenTickets)
        {
            if (this.UsePriceList == UsePriceList.FromUser)
                return;

            // A customer list is applied when coming from the sale-center list even if the ids
            // match, so the mode still switches to Customer.
            if (this.UsePriceList == UsePriceList.FromSaleCenter || this.PriceList.Id != customerPriceList.Id)
            {
                SetPriceListAndUpdatePrices(customerPriceList, resetOffersOnFrozenTickets);

                this.UsePriceList = UsePriceList.FromCustomer;
            }
        }

        /// <summary>
        /// Always switches to the given list in user mode, even if it is already the current list.
        /// Once set, the sale centre and customer paths leave it alone.
        /// </summary>
        public virtual void UseUserPriceList(PriceList priceList)
        {
            ThrowIfFrozen();
            SetPriceListAndUpdatePrices(priceList, false);
            this.UsePriceList = UsePriceList.FromUser;
        }

        /// <summary>
        /// Leaves user mode and falls back to the customer's list when there is one, or otherwise
        /// to the sale centre's. Outside user mode it does nothing.
        /// </summary>
        public virtual void ClearUserPriceList(Maybe<PriceList> customerPriceList, PriceList saleCenterPriceList)
        {
            ThrowIfFrozen();

            if (this.UsePriceList != UsePriceList.FromUser)
                return;

            // The mode has to be reset to Sale before the calls below. Both SetSaleCenterPriceList
            // and SetCustomerPriceList return early while the mode is Manual, so neither price
            // list would be applied without this step.
            this.UsePriceList = UsePriceList.FromSaleCenter;

            customerPriceList.Match(
                  () => UseSaleCenterPriceList(saleCenterPriceList),
                  UseCustomerPriceList);
        }

        /// <summary>
        /// Reprices every line, cancelled ones included, through a translation to the new list.
        /// Then it sets the list and its ticket type and raises an event.
        /// </summary>
        private void SetPriceListAndUpdatePrices(PriceList priceList, bool resetOffersOnFrozenTickets)
        {
            // The same price list is a no-op: no translation and no event.
            if (Equals(PriceList, priceList))
                return;

            var translation = SoldProductTranslation.UpdatePricesTo(priceList);

            foreach (var line in lines)
            {
                line.Apply(translation);
            }

            // The translation is completed with the raw list, so it sees every line it has just
            // updated.
            translation.Complete(this, lines);

            // The ticket's list changes only after every line has been translated.
            PriceList = priceList;
            TicketType = priceList.TicketType;

            DomainEvents.Raise(new TicketPriceListChangedEvent(this, resetOffersOnFrozenTickets));
        }
        #endregion

        #region Null Object
        /// <summary>
        /// This is a null object: the commands in this override list do nothing, so callers can
        /// skip null checks.
        /// </summary>
        private class NullTicket : Ticket
        {
            /// <summary>
            /// Empty setters keep the shared null ticket's type, location and business day
            /// unchanged whatever a caller assigns.
            /// </summary>
            public override TicketType TicketType { get { return base.TicketType; } internal set { } }
            public override TicketLocation Location { get { return base.Location; } internal set { } }
            public override DateTime BusinessDay { get { return base.BusinessDay; } protected internal set { } }
            public override void SetCreationDate(DateTime dateTime) { }
            public override void SetCashDiscount(decimal value, int? userId) { }
            public override void SetDiscountRate(decimal value, int? userId) { }
            public override TicketLine AddLine(int userId, int warehouseId, SoldProduct soldProduct, SoldProduct[] addins, decimal quantity, TicketLine owner, string notes, bool compactLines, string couponCode, RemovedIngredient[] removedIngredients, int? seatNumber) { return null; }
            public override void AddNote(TicketLine line, string text) { }
            public override void RemoveLine(TicketLine line) { }
            public override void SetDiscountRate(TicketLine line, decimal discount, int? userId) { }
            public override void SetCashDiscount(TicketLine line, decimal discount, int? userId) { }
            public override void SetQuantity(TicketLine line, decimal quantity, PosBase pos, User user) { }
            public override void SetNewPrice(TicketLine line, decimal newPrice) { }
            /// <summary>
            /// The null ticket never has anything to request or prepare, so both return empty
            /// sequences.
            /// </summary>
            protected override IEnumerable<PreparedLine> RequestOrderedItems(PreparationOrder order) { return Enumerable.Empty<PreparedLine>(); }
            public override void CancelPrintedLine(TicketLine line, PosBase pos, User user, string cancelReason) { }
            public override void CancelLine(TicketLine line, PosBase pos, User user, string cancelReason) { }
            public override void Cancel(PosBase pos, User user, CancellationSource salesOrder, string reason) { }
            protected override IEnumerable<PreparedLine> Prepare() { return Enumerable.Empty<PreparedLine>(); }
            public override void Printed() { }
            public override void Freeze(DateTime businessDay, DateTime frozenDate) { }
            public override void RemovePrintedLine(TicketLine line, User user, string cancelReason) { }
            public override void JoinTo(Ticket target, bool keepSourcePricesWhenUsingSaleCenterPriceLists, PosBase pos, User user) { }
            public override void SetLineCreator(TicketLine line, int userId) { }
            public override void ApplyOffer(OfferApplication application, bool applyOfferOnFrozenTicket = false) { }
            public override void ResetAllAppliedOffers(bool resetOnFrozenTickets) { }

            /// <summary>
            /// Relies on the protected base constructor, so the null ticket starts with empty
            /// lines, payments and offers and a fresh GlobalId.
            /// </summary>
            public NullTicket()
            {
            }
        }
        #endregion

        /// <summary>
        /// Merges a line into a compatible neighbour by adding quantities. AddLineToTicket uses it
        /// when compaction is requested.
        /// </summary>
        public class TicketLinesCompacter
        {
            /// <summary>
            /// Indexes come from Lines, so the previous non-cancelled line is the merge candidate
            /// even if a cancelled line sits between them. A line in first position is returned
            /// unmerged.
            /// </summary>
            public TicketLine CompactToPreviousLine(Ticket ticket, TicketLine sourceLine)
            {
                Require(ticket.Lines.IndexOf(sourceLine) >= 0, "SourceLine debe existir en el ticket");

                var sourceLineIndex = ticket.Lines.IndexOf(sourceLine);

                if (sourceLineIndex >= 1)
                    return CompactLines(ticket, sourceLine, ticket.Lines[sourceLineIndex - 1]);

                return sourceLine;
            }

            /// <summary>
            /// Both lines must be visible on the ticket. The source line decides whether it can be
            /// added to the target.
            /// </summary>
            public TicketLine CompactLines(Ticket ticket, TicketLine sourceLine, TicketLine targetLine)
            {
                Require(ticket.Lines.IndexOf(sourceLine) >= 0, "SourceLine debe existir en el ticket");
                Require(ticket.Lines.IndexOf(targetLine) >= 0, "TargetLine debe existir en el ticket");

                // Merging happens only when the source line is compatible with the target line.
                // Otherwise the source stays as a separate line.
                if (!sourceLine.CanBeAddedInTicketTo(targetLine))
                    return sourceLine;

                return ApplyCompactation(ticket, sourceLine, targetLine);
            }

            /// <summary>
            /// Returns the target so that callers such as AddLineToTicket report the line that now
            /// holds the combined quantity.
            /// </summary>
            private TicketLine ApplyCompactation(Ticket ticket, TicketLine sourceLine, TicketLine targetLine)
            {
                // The source quantity is added to the target, and the source is dropped from the
                // ticket.
                targetLine.Quantity += sourceLine.Quantity;

                ticket.lines.Remove(sourceLine);

                return targetLine;
            }
        }
    }
}
