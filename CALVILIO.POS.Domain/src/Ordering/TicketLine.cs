/*
 * Models one line of a point-of-sale ticket: a sold product with its add-ins, a quantity, rate and
 * cash discounts, offer and coupon data, a cancellation state and a kitchen preparation timeline.
 * The constructors check how the line is built (menu headers take no add-ins, menu items need an
 * owner, add-ins share the product's price list) and then align preparation type and order across
 * product and add-ins. Prices, costs and VAT are changed by swapping in new SoldProduct values
 * from its Change* methods. Amounts come from UnitPrice through LineAmountHelper. Status is read
 * from PreparationStatus timestamps, which the Prepare, cooking and serving methods advance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;

namespace CALVILIO.POS.Domain.Ordering
{
    public class TicketLine : Entity<TicketLine>
    {
        /// <summary>
        /// Upper bound checked by the full constructor and the Quantity setter, so 10001 throws.
        /// Only the upper bound is tested, so negative quantities such as those made by Invert are
        /// not limited by it.
        /// </summary>
        private const int MAX_QUANTITY_PER_LINE = 10000;

        private readonly LineAmountHelper amountHelper;
        /// <summary>
        /// Order matters: CanBeAddedWhenPrintedTo compares add-ins by position. Several methods
        /// replace the whole collection rather than editing it.
        /// </summary>
        private IList<SoldProduct> addins;
        /// <summary>
        /// A set, so adding the same ingredient twice keeps one entry. It is exposed only as an
        /// array copy and refilled by SetRemovedIngredients.
        /// </summary>
        private ISet<RemovedIngredient> removedIngredients;
        /// <summary>
        /// Holds the cash amount and the user who set it. DiscountValue.Null means no cash
        /// discount.
        /// </summary>
        private DiscountValue cashDiscountValue;
        /// <summary>
        /// Holds a fraction from 0 to 1 and the user who set it, for example 0.15 for fifteen
        /// percent. DiscountValue.Null means no rate.
        /// </summary>
        private DiscountValue discountRateValue;
        private string notes;
        private SoldProduct product;
        private decimal quantity;
        /// <summary>
        /// The menu header line this menu item belongs to. The merge checks compare it by
        /// reference.
        /// </summary>
        private TicketLine owner;
        /// <summary>
        /// Stored as null for PreparationOrder.Null, and the PreparationOrder getter maps it back.
        /// </summary>
        private PreparationOrder preparationOrder;
        private int userId;
        /// <summary>
        /// Null here stands for AppliedOffer.Null. The property getter and setter translate between
        /// the two.
        /// </summary>
        private AppliedOffer appliedOffer;
        private string consumedCouponCode;
        /// <summary>
        /// Same convention as appliedOffer: null stands for AppliedNamedDiscount.Null.
        /// </summary>
        private AppliedNamedDiscount appliedNamedDiscount;
        private readonly int warehouseId;
        private DateTime creationDate;
        /// <summary>
        /// Null while the line has not been sent to preparation. Status then reads New through the
        /// PreparationStatus.Null fallback.
        /// </summary>
        private PreparationStatus preparationStatus;
        private CancelStatus cancelStatus;
        private readonly Guid globalId;

        /// <summary>
        /// Sets the defaults every other constructor chains into. The creation date is truncated to
        /// seconds, each line gets a fresh GlobalId, and both discounts start as
        /// DiscountValue.Null.
        /// </summary>
        internal TicketLine()
        {
            consumedCouponCode = "";
            amountHelper = new LineAmountHelper();
            creationDate = SystemTime.NowTruncToSeconds();
            globalId = Guid.NewGuid();
            notes = "";
            preparationStatus = null;
            cancelStatus = CancelStatus.Null;
            cashDiscountValue = DiscountValue.Null;
            discountRateValue = DiscountValue.Null;
            appliedNamedDiscount = null;
            appliedOffer = null;
            removedIngredients = new HashSet<RemovedIngredient>();
            SeatNumber = null;
        }

        /// <summary>
        /// Builds a line with an empty add-in list and no owner.
        /// </summary>
        internal TicketLine(int userId, int warehouseId, SoldProduct soldProduct, decimal quantity)
            : this(userId, warehouseId, soldProduct, new List<SoldProduct>(), quantity)
        {
        }

        /// <summary>
        /// Passes no owner, so it only passes the checks below for products that are not MenuItem.
        /// </summary>
        internal TicketLine(int userId, int warehouseId, SoldProduct soldProduct, IList<SoldProduct> addins,
                            decimal quantity) : this(userId, warehouseId, soldProduct, addins, quantity, null)
        {
        }

        /// <summary>
        /// Main constructor. The Check calls raise precondition failures, while a price-list
        /// mismatch or an excessive quantity throws domain exceptions instead.
        /// </summary>
        internal TicketLine(int userId, int warehouseId, SoldProduct soldProduct, IList<SoldProduct> addins,
                            decimal quantity, TicketLine owner)
            : this()
        {
            Check.Require(soldProduct != null, "product debe ser != null");
            Check.Require(addins != null, "addins debe ser != null");
            Check.Require(addins.Count == 0 || soldProduct.Type != SoldProductType.MenuHeader,
                          "Una cabecera de menú no puede llevar addins");
            // The expression is true whenever the type is not MenuItem. An owner is therefore
            // required for menu items, and other types pass whether or not one is given.
            Check.Require(owner != null && soldProduct.Type == SoldProductType.MenuItem || soldProduct.Type != SoldProductType.MenuItem,
                          "SoldProduct debe tener un owner si y solo si es de tipo MenuItem");
            Check.Require(userId > 0, "userId > 0");
            Check.Require(warehouseId > 0, "warehouseId > 0");
            // Add-ins must carry size and color id 0.
            Check.Require(addins.All(x => x.Size.Id == 0 && x.Color.Id == 0), 
                "no se pueden tener añadidos con talla y color");

            if (addins.Any(addin => addin.PriceListId != soldProduct.PriceListId))
            {
                throw new InvalidPriceListException("La tarifa del producto es distinta a la de los añadidos");
            }
            // Unlike the Quantity setter, this path does not reject zero.
            if (quantity > MAX_QUANTITY_PER_LINE)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_QUANTITY, MAX_QUANTITY_PER_LINE));
            }

            this.product = soldProduct;
            // ToList copies the caller's list, so later changes to that list do not reach the
            // line.
            this.addins = addins.ToList();
            this.userId = userId;
            this.quantity = quantity;
            this.warehouseId = warehouseId;
            this.owner = owner;
            // Goes through the setter, which calls AssertStatusIsNew; this passes because
            // preparationStatus is still null. The setter also requires a preparation type when
            // the order is not Null.
            PreparationOrder = soldProduct.PreparationOrder;

            EnsurePreparationOptions();
        }

        /// <summary>
        /// Gives the product and add-ins matching preparation settings. The first non-Null type and
        /// the first non-Null order are picked separately, with the product checked before the
        /// add-ins. The product always receives both values, and add-ins receive them only if their
        /// own type was Null. Example: product with Null type and order 2, add-in A Kitchen/1,
        /// add-in B Null. The product becomes Kitchen/2, A keeps Kitchen/1 and B becomes Kitchen/2.
        /// </summary>
        private void EnsurePreparationOptions()
        {
            var items = product.AsArray().Concat(addins).ToArray();
            // Captured before the product is replaced. Contains depends on SoldProduct equality to
            // find these add-ins again below.
            var productsWithoutPreparationType = items.Where(x => Equals(x.PreparationType, PreparationType.Null)).ToList();
            var preparationType = items.Select(x => x.PreparationType).FirstOrDefault(x => !Equals(x, PreparationType.Null))
                ?? PreparationType.Null;

            var preparationOrder = items.Select(x => x.PreparationOrder)
                .FirstOrDefault(x => !Equals(x, PreparationOrder.Null))
                ?? PreparationOrder.Null;


            product = product.ChangePreparationOptions(preparationType, preparationOrder);

            // Add-ins that already had a type keep their own type and order untouched.
            var newAddins = addins.Select(x => productsWithoutPreparationType.Contains(x)
                                            ? x.ChangePreparationOptions(preparationType, preparationOrder)
                                            : x)
                                            .ToArray();

            // Refills the existing list in place instead of assigning a new one.
            addins.Clear();
            newAddins.Each(addins.Add);

            // Postcondition: on every product, type and order are either both Null or both set.
            Check.Ensure(product.AsArray().Concat(addins).ToArray()
                .All(x => Equals(x.PreparationType, PreparationType.Null) == 
                    Equals(x.PreparationOrder, PreparationOrder.Null)),
                "Type y Order deben ser ambos null o ambos distintos de null en toda la composición");
        }

        public Guid GlobalId => globalId;

        public int WarehouseId => warehouseId;

        public TicketLine Owner => owner;

        public DateTime CreationDate => creationDate;

        public SoldProductType Type => product.Type;

        /// <summary>
        /// A fresh array each call, so callers cannot change the line's set through it.
        /// </summary>
        public RemovedIngredient[] RemovedIngredients => removedIngredients.ToArray();

        /// <summary>
        /// The currency amount taken off by the rate discount alone. It clears the rate, reads
        /// TotalAmount, restores the rate and subtracts. The restore goes back through the
        /// DiscountRateValue setter and its checks.
        /// </summary>
        public virtual decimal DiscountPercentageInCash
        {
            get
            {
                var discountRate = DiscountRateValue;
                DiscountRateValue = DiscountValue.Null;
                var amountWithoutDiscountRate = TotalAmount;
                DiscountRateValue = discountRate;
                return amountWithoutDiscountRate - TotalAmount;
            }
        }

        /// <summary>
        /// Cleared by Invert. Clone copies it only when it also copies the preparation status.
        /// </summary>
        public bool IsValidForKds { get; set; }

        public int UserId
        {
            get { return userId; }
            set
            {
                Check.Require(userId > 0, "El ID de usuario debe ser mayor que 0");
                userId = value;
            }
        }

        public bool PreparationMustBeNotified()
        {
            // Needs at least one preparation type on the product or an add-in, and a positive
            // quantity, so inverted (negative) lines give false.
            return PreparationTypes.Any() && Quantity > 0;
        }

        public virtual int? SeatNumber { get; set; }

        public bool ShouldBePrinted()
        {
            return product.MustBePrinted || addins.Any(x => x.MustBePrinted);
        }

        /// <summary>
        /// Sum of the product's and add-ins' cost prices, rounded to five decimals. It stays null
        /// when that sum has no value.
        /// </summary>
        public decimal? UnitCostPrice
        {
            get
            {
                var costPrice = Product.CostPrice + Addins.Sum(x => x.CostPrice);
                return costPrice.HasValue ? CALVILIO.POS.Common.Ordering.Math.Round(costPrice.Value, 5) : (decimal?)null;
            }
        }

        /// <summary>
        /// Rounds twice: once in UnitCostPrice and again after multiplying. Example: unit cost
        /// 1.234567 becomes 1.23457, times quantity 3 gives 3.70371.
        /// </summary>
        public decimal? TotalCostPrice
        {
            get
            {
                var totalCostPrice = UnitCostPrice * Quantity;
                return totalCostPrice.HasValue ? CALVILIO.POS.Common.Ordering.Math.Round(totalCostPrice.Value, 5) : (decimal?)null;
            }
        }

        /// <summary>
        /// Both discounts are applied by LineAmountHelper, with the result at two decimals.
        /// </summary>
        public decimal TotalAmount
        {
            get
            {
                return amountHelper.GetTotalAmount(
                    Quantity,
                    UnitPrice,
                    DiscountRateValue.Value,
                    CashDiscountValue.Value,
                    2);
            }
        }

        /// <summary>
        /// The same helper call with both discounts passed as zero.
        /// </summary>
        public decimal TotalAmountWithoutDiscounts
        {
            get
            {
                return amountHelper.GetTotalAmount(
                    Quantity,
                    UnitPrice,
                    decimal.Zero,
                    decimal.Zero,
                    2);
            }
        }

        public decimal Quantity
        {
            // Rules are checked in this order. A line with a consumed coupon accepts only 1 or -1,
            // so setting 2 fails with the coupon message first. After that, values above the limit
            // and zero are rejected.
            internal set
            {
                if (!string.IsNullOrEmpty(ConsumedCouponCode) && !value.IsIn(1m, -1m)) 
                    throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_QUANTITY_FOR_LINE_WITH_CONSUMED_COUPON_CODE));
                if (value > MAX_QUANTITY_PER_LINE)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_QUANTITY, MAX_QUANTITY_PER_LINE));
                }
                if (value == 0)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_QUANTITY_ZERO));
                }

                quantity = value;
            }
            get { return quantity; }
        }

        public virtual decimal UnitPrice
        {
            get
            {
                // Product price plus the sum of add-in prices; with no add-ins this is just the
                // product price.
                return product.Price + addins.Sum(addin => addin.Price);
            }
        }

        public AppliedOffer AppliedOffer
        {
            get { return appliedOffer ?? AppliedOffer.Null; }
            // Storing Null as null keeps the getter's fallback as the single source of the Null
            // object.
            set { appliedOffer = Equals(value, AppliedOffer.Null) ? null : value; }
        }

        public string ConsumedCouponCode
        {
            get { return consumedCouponCode; }
            // An empty string means no coupon. Any non-empty code stops the line from merging in
            // CanBeAddedWhenPrintedTo.
            set
            {
                Check.Require(value != null, "El código de cupón consumido no puede ser nulo");
                consumedCouponCode = value;
            }
        }

        public AppliedNamedDiscount AppliedNamedDiscount
        {
            get { return appliedNamedDiscount ?? AppliedNamedDiscount.Null; }
            set { appliedNamedDiscount = Equals(value, AppliedNamedDiscount.Null) ? null : value; }
        }

        public DiscountValue DiscountRateValue
        {
            get { return discountRateValue; }
            // A menu item whose unit price is zero cannot take a non-zero rate. Values outside 0
            // to 1 throw a domain exception, so 1 means the whole amount.
            set
            {
                Check.Require(value.Value == 0 || Product.Type != SoldProductType.MenuItem || UnitPrice != 0,
                              "El valor del descuento debe ser 0 o el producto no es un item de menú o el precio unitario no es 0");
                if (value.Value > 1 || value.Value < 0)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_DISCOUNT_RATE_MUST_BE_IN_RANGE));
                }

                discountRateValue = value;
            }
        }

        public virtual bool HasDiscountRate { get { return discountRateValue.HasValue; } }

        public decimal DiscountRate { get { return discountRateValue.Value; } }

        public int? DiscountRateUserId { get { return discountRateValue.UserId; } }

        public DiscountValue CashDiscountValue
        {
            get { return cashDiscountValue; }
            // Menu items may not take a cash discount at all. Any other line needs a non-zero unit
            // price before a non-zero amount is accepted. The sign is not checked, which lets
            // Invert store negative amounts.
            set
            {
                Check.Require(value.Value == 0 || !(Product.Type == SoldProductType.MenuItem),
                              "El valor del descuento debe ser 0 o el producto no es un item de menú");
                if (value.Value != 0 && UnitPrice == 0)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SET_CASH_DISCOUNT_IF_PRICE_IS_ZERO));
                }

                cashDiscountValue = value;
            }
        }

        public decimal CashDiscount { get { return cashDiscountValue.Value; } }

        public int? CashDiscountUserId { get { return cashDiscountValue.UserId; } }

        public virtual bool HasCashDiscount => cashDiscountValue.HasValue;

        /// <summary>
        /// Computed by LineAmountHelper from the same inputs as TotalAmount.
        /// </summary>
        public virtual decimal CashDiscountRate => amountHelper.GetCashDiscountRate(
            Quantity,
            UnitPrice,
            DiscountRateValue.Value,
            CashDiscountValue.Value, 2);

        public SoldProduct Product => product;

        /// <summary>
        /// A read-only copy; changes go through ChangeAddins or the price and cost methods.
        /// </summary>
        public IList<SoldProduct> Addins => new List<SoldProduct>(addins).AsReadOnly();

        public virtual string Notes
        {
            // Notes can only change while the line is New; once preparation has been ordered,
            // AssertStatusIsNew throws.
            internal set
            {
                Check.Require(notes != null, "Las notas no pueden ser nulas");
                AssertStatusIsNew();
                notes = value;
            }
            get { return notes; }
        }

        /// <summary>
        /// Guard for changes that are allowed only before the line goes to preparation. The
        /// exception carries the entity Id and the current status.
        /// </summary>
        private void AssertStatusIsNew()
        {
            if (Status != TicketLineStatus.New)
            {
                throw new InvalidTicketLineStateException(Id, Status);
            }
        }

        public virtual bool HasNotes => !string.IsNullOrEmpty(notes);

        /// <summary>
        /// Turns the stored fraction into a percentage, for example 0.15 becomes 15.
        /// </summary>
        public virtual decimal DiscountPercentage => discountRateValue.Value * 100;

        public TicketLineStatus Status
        {
            // The most advanced timestamp wins. If OrderedAt and CookingStartedAt are both set,
            // the result is Cooking, and ServedAt outranks everything. Cancellation is not shown
            // here; IsCancelled reports it separately.
            get
            {
                return PreparationStatus.ServedAt.HasValue 
                        ? TicketLineStatus.Served
                        : PreparationStatus.CookingFinishedAt.HasValue
                        ? TicketLineStatus.ReadyToServe
                        : PreparationStatus.CookingStartedAt.HasValue
                        ? TicketLineStatus.Cooking
                        : PreparationStatus.OrderedAt.HasValue
                        ? TicketLineStatus.PendingPreparation
                        : TicketLineStatus.New;
            }
        }

        public bool HasBeenRequested => PreparationStatus.HasBeenRequested;

        /// <summary>
        /// A line can only be cancelled once. The reason and user are recorded, and the preparation
        /// is marked cancelled only if it had already been ordered.
        /// </summary>
        public void Cancelled(int userId, string reason)
        {
            Check.Require(!cancelStatus.IsCancelled, "El estado de cancelación no puede ser cancelado");
            cancelStatus = new CancelStatus(true, reason, userId);
            CancelPreparation(SystemTime.NowTruncToSeconds());
        }

        /// <summary>
        /// Allowed only for New, uncancelled lines. Preparation options are realigned over the new
        /// add-ins.
        /// </summary>
        public void ChangeAddins(IEnumerable<SoldProduct> newAddins)
        {
            Check.Require(Status == TicketLineStatus.New, "El estado de la línea debe ser Nuevo");
            Check.Require(!cancelStatus.IsCancelled, "El estado de cancelación no puede ser cancelado");
            
            addins = new List<SoldProduct>();
            foreach (var soldProduct in newAddins) { addins.Add(soldProduct); }

            EnsurePreparationOptions();
        }

        /// <summary>
        /// Distinct non-Null types over the product and its add-ins. An empty array means the line
        /// needs no preparation.
        /// </summary>
        public PreparationType[] PreparationTypes =>
            Product.PreparationType.AsArray()
            .Concat(Addins.Select(x => x.PreparationType))
            .Where(x => x != PreparationType.Null)
            .Distinct()
            .ToArray();

        public PreparationOrder PreparationOrder
        {
            get { return preparationOrder ?? PreparationOrder.Null; }
            // Null is stored as null. A real order is accepted only when the line has a
            // preparation type, and only while it is New.
            internal set
            {
                value = value == PreparationOrder.Null ? null : value;
                Check.Require(PreparationTypes.Any() || value == null,
                    "Sólo se puede poner un preparationOrder != null si la línea lleva preparación");

                AssertStatusIsNew();
                preparationOrder = value;
            }
        }

        public string CancelReason => cancelStatus.Reason;

        public int? CancelUserId => cancelStatus.UserId;

        /// <summary>
        /// Set by Printed. Clone copies it, and lines with different values are not merged in the
        /// ticket.
        /// </summary>
        public bool HasBeenPrinted { get; private set; }

        /// <summary>
        /// True for either a line-level cancel or a preparation that carries a CancelledAt time.
        /// </summary>
        public bool IsCancelled => cancelStatus.IsCancelled ? true : PreparationStatus.CancelledAt.HasValue;

        public PreparationStatus PreparationStatus
        {
            get { return preparationStatus ?? PreparationStatus.Null; }
            internal set { preparationStatus = value.Equals(PreparationStatus.Null) ? null : value; }
        }

        public void Printed()
        {
            HasBeenPrinted = true;
        }

        public void PreparationPrinted()
        {
            // Unlike the transitions further down, no result is assigned back here.
            PreparationStatus.Printed();
        }

        /// <summary>
        /// A menu item may only be set to zero, and negative prices are rejected. Zero is refused
        /// while a cash discount exists, matching the CashDiscountValue rule. The new price goes on
        /// the product and every add-in is set to zero, so UnitPrice equals the new price. Example:
        /// product 8 plus add-in 2, then SetNewPrice(12), gives UnitPrice 12.
        /// </summary>
        public virtual void SetNewPrice(decimal price)
        {
            Check.Require(price == 0 || Product.Type != SoldProductType.MenuItem,
                          "No se puede establecer un precio distinto de 0 para un item de menú");
            if (price < 0)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_NEW_PRICE));
            }

            if (cashDiscountValue.Value != 0 && price == 0)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_SET_CASH_DISCOUNT_IF_PRICE_IS_ZERO));
            }

            SoldProduct newProduct = Product.ChangePrice(price);
            product = newProduct;

            IList<SoldProduct> newAddins = Addins.Select(addin => addin.ChangePrice(0)).ToList();
            addins = newAddins;
        }

        public virtual void SetNewAddinPrice(SoldProduct addin, decimal price)
        {
            if (price < 0)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_NEW_PRICE));
            }
            // IndexOf finds the add-in by SoldProduct equality. If none matches, an
            // ArgumentException is thrown with the same message.
            int ix = addins.IndexOf(addin);
            if (ix < 0)
            {
                throw new ArgumentException(Localize.Text(Res.Msg.MSG_INVALID_NEW_PRICE));
            }
            addins[ix] = addins[ix].ChangePrice(price);
        }

        /// <summary>
        /// Decides whether two lines may be combined in the ticket. It adds stricter checks to the
        /// print grouping rule, which is run here with notes always compared.
        /// </summary>
        public virtual bool CanBeAddedInTicketTo(TicketLine line)
        {
            if (!CanBeAddedWhenPrintedTo(line, true)) return false;

            if (line.ConsumedCouponCode != ConsumedCouponCode) return false;

            // A negative product means opposite signs; for example 2 and -1 give -2, so a sale and
            // a return stay apart.
            if (line.Quantity * Quantity < 0) return false;

            if (line.WarehouseId != WarehouseId) return false;

            if (line.HasBeenPrinted != HasBeenPrinted) return false;

            if (line.UserId != UserId) return false;

            // Any seat number on either line blocks merging, even when both seats are equal.
            if (line.SeatNumber.HasValue || SeatNumber.HasValue) return false;

            if (!Equals(product.PreparationType, line.product.PreparationType)) return false;

            // Only the other line's cancellation flag is read here. The statuses must also match.
            if (line.cancelStatus.IsCancelled || line.Status != Status) return false;

            if (!Equals(line.PreparationOrder, PreparationOrder)) return false;

            if (!Equals(line.PreparationStatus, PreparationStatus)) return false;

            return true;
        }

        /// <summary>
        /// Decides whether two lines may be grouped when printed. Passing printNotes false lets
        /// lines with different notes be grouped.
        /// </summary>
        public bool CanBeAddedWhenPrintedTo(TicketLine line, bool printNotes)
        {
            if (line.Notes != notes && printNotes) return false;

            // Any consumed coupon on either line prevents grouping.
            if (!string.IsNullOrEmpty(ConsumedCouponCode) || !string.IsNullOrEmpty(line.ConsumedCouponCode)) return false;

            if (Product.GroupName != line.Product.GroupName) return false;

            if (line.Type != Type) return false;

            if (!ReferenceEquals(line.Owner, Owner)) return false;

            if (AppliedOffer.Code != line.AppliedOffer.Code) return false;

            if (ShouldBePrinted() != line.ShouldBePrinted()) return false;

            if (!Equals(Product.Lot, line.Product.Lot)) return false;

            if (!ProductsAreEqualsExcludingPreparationType(Product, line.Product)) return false;

            // Add-ins are compared position by position, so [A, B] and [B, A] do not match.
            if (addins.Count != line.addins.Count) return false;
            for (int i = 0; i < addins.Count; i++)
                if (!ProductsAreEqualsExcludingPreparationType(addins[i], line.addins[i])) return false;

            if (!line.UnitPrice.Equals(UnitPrice)) return false;

            // Any cash discount on either line prevents grouping, while equal rates are allowed.
            if (HasCashDiscount || line.HasCashDiscount) return false;

            if (DiscountRate != line.DiscountRate) return false;

            if (AppliedOffer.Code != line.AppliedOffer.Code) return false;

            if (!line.RemovedIngredients.SequenceEqual(removedIngredients)) return false;

            return true;
        }

        /// <summary>
        /// Compares sale format, name, price, VAT, price list, lot, size and color. Preparation
        /// type, preparation order and cost price are left out.
        /// </summary>
        private static bool ProductsAreEqualsExcludingPreparationType(SoldProduct p1, SoldProduct p2)
        {
            return
                p1.SaleFormatId == p2.SaleFormatId &&
                p1.SaleFormatName == p2.SaleFormatName &&
                p1.ProductName == p2.ProductName &&
                p1.Price == p2.Price &&
                p1.VatId == p2.VatId &&
                p1.VatRate == p2.VatRate &&
                p1.PriceListId == p2.PriceListId &&
                p1.Lot.Equals(p2.Lot) &&
                p1.Size.Equals(p2.Size) &&
                p1.Color.Equals(p2.Color);
        }

        /// <summary>
        /// The product is translated in the Main role and each add-in in the Addin role.
        /// </summary>
        public void Apply(SoldProductTranslation translator)
        {
            product = translator.Translate(product, SaleFormatRole.Main);
            addins = addins.Select(x => translator.Translate(x, SaleFormatRole.Addin)).ToArray();
        }

        /// <summary>
        /// Picks the cost rule by product type. Menu items cost zero and menu headers take the cost
        /// of the items they own. Everything else asks the provider per sale format.
        /// </summary>
        public void UpdateCostPrice(IEnumerable<TicketLine> children, ICostPriceProvider provider)
        {
            if (Product.Type == SoldProductType.MenuItem)
            {
                UpdateCostPrice((x, y, z) => decimal.Zero);
            }
            else if (Product.Type == SoldProductType.MenuHeader)
            {
                UpdateMenuHeaderCostPrice(children, provider);
            }
            else
            {
                UpdateCostPrice(provider.GetPrecomputedCostPriceBySaleFormatId);
            }
        }

        /// <summary>
        /// Adds up the lines whose Owner equals this header: each child's quantity times its
        /// product cost plus its add-in costs, with no removed ingredients. The total is divided by
        /// the header's quantity to five decimals. Example: header quantity 2, item A quantity 2
        /// cost 3, item B quantity 2 cost 1.5 with a 0.5 add-in: 6 + 4 = 10, giving a unit cost of
        /// 5.
        /// </summary>
        private void UpdateMenuHeaderCostPrice(IEnumerable<TicketLine> lines, ICostPriceProvider provider)
        {
            var costPrice = lines.ToArray()
                .Where(x => x.Owner == this)
                .Sum(x => x.Quantity *
                          (provider
                               .GetPrecomputedCostPriceBySaleFormatId(warehouseId, x.Product.SaleFormatId,
                                                                      Array.Empty<RemovedIngredient>()) +
                           x.Addins.Sum(
                               a =>
                               provider.GetPrecomputedCostPriceBySaleFormatId(warehouseId, a.SaleFormatId,
                                                                              Array.Empty<RemovedIngredient>()))));
            var unitCostPrice = CALVILIO.POS.Common.Ordering.Math.Div(costPrice, Quantity, 5);
            // The sale-format argument is ignored; the header's cost is the value computed above.
            product = Product.ChangeCostPrice(_ => unitCostPrice);
        }

        /// <summary>
        /// The line's removed ingredients feed the product's cost, while add-ins are costed with
        /// none.
        /// </summary>
        private void UpdateCostPrice(Func<int, int, RemovedIngredient[], decimal> calculateCostPrice)
        {
            product = Product.ChangeCostPrice(saleFormatId =>
                                              calculateCostPrice(warehouseId, saleFormatId, RemovedIngredients));
            addins = Addins.Select(addin =>
                                   addin.ChangeCostPrice(
                                       saleFormatId =>
                                       calculateCostPrice(warehouseId, saleFormatId, Array.Empty<RemovedIngredient>())))
                .ToArray();
        }

        /// <summary>
        /// Builds a copy through the full constructor with parent as owner, so composition checks
        /// and preparation alignment run again. The copy gets a new GlobalId but keeps the creation
        /// date.
        /// </summary>
        public TicketLine Clone(TicketLine parent, bool clonePreparationStatus)
        {

            var ret = new TicketLine(UserId, WarehouseId, Product.Clone(),
                                     Addins.Select(x => x.Clone()).ToArray(),
                                     Quantity,
                                     parent)
                          {
                              // The initializer runs in the order written. Notes and
                              // PreparationOrder go through setters that require status New, and
                              // they run before preparationStatus is assigned. The quantity
                              // arrives through the constructor, so it is set before the coupon
                              // code and the coupon rule is not applied to it.
                              DiscountRateValue = DiscountRateValue,
                              CashDiscountValue = CashDiscountValue,
                              HasBeenPrinted = HasBeenPrinted,
                              Notes = Notes,
                              PreparationOrder = PreparationOrder,
                              cancelStatus = cancelStatus.Clone(),
                              preparationStatus = clonePreparationStatus ? preparationStatus?.Clone() : PreparationStatus.Null,
                              AppliedOffer = AppliedOffer,
                              AppliedNamedDiscount = AppliedNamedDiscount,
                              creationDate = CreationDate,
                              ConsumedCouponCode = ConsumedCouponCode,
                              SeatNumber = SeatNumber,
                              IsValidForKds = clonePreparationStatus && IsValidForKds
                          };

            // Removed ingredients are set after construction, each one cloned.
            ret.SetRemovedIngredients(RemovedIngredients.Select(x => x.Clone()).ToArray());

            return ret;
        }

        public override string ToString()
        {
            return $"Línea de Ticket/{Id}: {Quantity} x {Product.SaleFormatName}";
        }

        internal void SetCreationDate(DateTime date)
        {
            creationDate = date;
        }

        /// <summary>
        /// Turns the line into its negative: quantity and cash amount change sign, for example 3
        /// with cash 1.5 becomes -3 and -1.5. The rate stays as it is, since a fraction already
        /// follows the quantity's sign. Preparation state and the KDS flag are reset. The quantity
        /// is written to the field directly, so the setter's checks do not run.
        /// </summary>
        public void Invert()
        {
            quantity *= -1;
            cashDiscountValue = new DiscountValue(-1 * cashDiscountValue.Value, cashDiscountValue.UserId);
            PreparationStatus = PreparationStatus.Null;
            IsValidForKds = false;
        }

        /// <summary>
        /// Turns a Standard line into a menu item under a MenuHeader. The product and each add-in
        /// take the group name and their MenuItem-role price from the given price list.
        /// </summary>
        public void ConvertToMenuItem(TicketLine newOwner, string groupName, PriceList priceList)
        {
            Check.Require(Product.Type == SoldProductType.Standard,
                          "La línea que va a convertirse en un menuItem debe ser Standard");
            Check.Require(newOwner.Product.Type == SoldProductType.MenuHeader,
                          "El padre de una línea que se va a pasar un menu deber ser un menuHeader");

            product = Product.ChangeToMenuItem(groupName, priceList.GetPrice(Product.SaleFormatId, SaleFormatRole.MenuItem));
            addins =
                Addins.Select(
                    x => x.ChangeToMenuItem(groupName, priceList.GetPrice(x.SaleFormatId, SaleFormatRole.MenuItem)))
                      .ToArray();
            owner = newOwner;
            
            Check.Ensure(Owner.Equals(owner) && Product.Type == SoldProductType.MenuItem,
                         "La línea debe ser un menuItem");
        }

        public void UpdateVat(Func<int, Maybe<Vat>> getVatBySaleFormatId)
        {
            // A VAT found for the sale format is applied through ChangeVat; if none is found, the
            // product is kept as it is.
            SoldProduct UpdateProductVat(SoldProduct soldProduct) => getVatBySaleFormatId(soldProduct.SaleFormatId)
                .Convert(soldProduct.ChangeVat).GetValueOr(soldProduct);

            product = UpdateProductVat(product);
            addins = addins.Select(UpdateProductVat).ToArray();
        }

        /// <summary>
        /// Replaces the whole set. Duplicate entries in the argument collapse into one.
        /// </summary>
        public void SetRemovedIngredients(RemovedIngredient[] removedIngredients)
        {
            this.removedIngredients.Clear();
            removedIngredients.Each(x => this.removedIngredients.Add(x));
        }

        /// <summary>
        /// Starts the preparation timeline. The line must not be cancelled and must still be New,
        /// so a line cannot be ordered twice.
        /// </summary>
        public void Prepare(DateTime date)
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status != TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_HAS_BEEN_ORDERED));
            }
            preparationStatus = PreparationStatus.Create(date);
        }

        /// <summary>
        /// Like the transitions below, it requires an uncancelled line whose preparation has been
        /// ordered. The status object returns the next state, which is assigned back.
        /// </summary>
        public void StartCooking(DateTime date)
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.Start(date);
        }

        /// <summary>
        /// Same guards as StartCooking, then records the end of cooking through the status object.
        /// </summary>
        public void FinishCooking(DateTime date)
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.Finish(date);
        }

        /// <summary>
        /// Same guards, then records service; Status reads Served once ServedAt is set.
        /// </summary>
        public void Serve(DateTime date)
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.Serve(date);
        }

        /// <summary>
        /// Blocked only when a cancellation has already been accepted on the preparation, not by a
        /// line-level cancel.
        /// </summary>
        public void AcceptPreparationServed(DateTime date)
        {
            if (preparationStatus.CancellationAcceptedAt.HasValue)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.AcceptServed(date);
        }

        /// <summary>
        /// Same guards as the other transitions. The status object then records the request, which
        /// HasBeenRequested reports.
        /// </summary>
        public void Request(DateTime date)
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.Request(date);
        }

        /// <summary>
        /// Does nothing for New lines, because nothing has been sent to preparation yet.
        /// </summary>
        internal void CancelPreparation(DateTime date)
        {
            if (Status != TicketLineStatus.New)
            {
                preparationStatus = preparationStatus.Cancel(date);
            }
        }

        /// <summary>
        /// Has no cancellation guard; it only requires that preparation was ordered.
        /// </summary>
        public void AcceptPreparationCancellation(DateTime date)
        {
            if (Status == TicketLineStatus.New)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.AcceptCancellation(date);
        }

        /// <summary>
        /// A null field means the line was never sent to preparation. Otherwise the status object
        /// steps back one state.
        /// </summary>
        public void UndoPreparation()
        {
            if (cancelStatus.IsCancelled)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_LINE_IS_CANCELLED));
            }
            if (preparationStatus == null)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PREPARATION_IS_NOT_ORDERED));
            }
            preparationStatus = preparationStatus.Undo();
        }
    }
}
