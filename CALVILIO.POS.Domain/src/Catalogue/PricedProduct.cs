/*
 * Carries a read-only view of one product in one sale format and price list. It holds the
 * product's prices as main item, add-in and menu item, along with the flags that drive how it is
 * sold, prepared and printed. Every value is set once in the constructor and exposed through a
 * matching getter. Equals and GetHashCode both cover all 32 fields, so two instances match only
 * when all their data agrees.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Catalogue;

public class PricedProduct : IWithIdentity
{
    /// <summary>
    /// Every field is readonly and assigned only in the constructor, so none of them changes after
    /// construction.
    /// </summary>
    private readonly bool adjustIngredientsOnSale;
    private readonly bool askForAddins;
    private readonly bool askForPreparationNotes;
    private readonly string barcode;
    private readonly int id;
    private readonly bool isAvailable;
    private readonly bool isMenu;
    private readonly bool hasAddins;
    private readonly bool hasLotControlOnSale;
    private readonly bool hasMoreFormats;
    private readonly bool isSoldByWeight;
    private readonly bool isSoldBySizeAndColor;
    private readonly string family;
    private readonly string name;
    private readonly ProductOrigin origin;
    private readonly string priceLookUpCode;
    private readonly int priceListId;
    /// <summary>
    /// The three prices are nullable. In Equals, null and any value compare unequal, while two
    /// nulls compare equal.
    /// </summary>
    private readonly decimal? priceAsAddin;
    private readonly decimal? priceAsMain;
    private readonly decimal? priceAsMenuItem;
    private readonly ProductPrintMode printMode;
    private readonly int? preparationOrderId;
    private readonly int? preparationTypeId;
    private readonly bool requiresCouponCode;
    private readonly bool saleableAsAddin;
    private readonly bool saleableAsMain;
    private readonly int saleFormatId;
    private readonly string saleFormatName;
    private readonly decimal saleFormatRatio;
    private readonly int saleFormatPriority;
    private readonly Style style;
    private readonly Vat vat;

    /// <summary>
    /// Arguments are positional, and many neighbours share a type: saleFormatId and
    /// saleFormatPriority, the three nullable prices, and long runs of bools. A swapped pair at a
    /// call site therefore compiles without error. Callers must follow this exact parameter order,
    /// which is not the order of the assignments below.
    /// </summary>
    public PricedProduct(int id, string name, string family, int saleFormatId, int saleFormatPriority, string saleFormatName,
                         decimal saleFormatRatio, bool hasMoreFormats,
                         Style style, Vat vat,
                         decimal? priceAsMain, decimal? priceAsAddin, decimal? priceAsMenuItem,
                         bool saleableAsMain, bool saleableAsAddin, bool hasAddins,
                         int? preparationTypeId, int? preparationOrderId, int priceListId,
                         bool isSoldByWeight, ProductPrintMode printMode,
                         bool askForPreparationNotes, bool isMenu, bool requiresCouponCode, bool isAvailable, bool askForAddins,
                         string barcode, bool hasLotControlOnSale, bool adjustIngredientsOnSale, bool isSoldBySizeAndColor, ProductOrigin origin, string priceLookUpCode)
    {
        // Each argument is stored without checks, so null strings, a null Style or Vat, and any
        // numbers are accepted.
        this.id = id;
        this.priceListId = priceListId;
        this.preparationTypeId = preparationTypeId;
        this.preparationOrderId = preparationOrderId;
        this.name = name;
        this.family = family;
        this.style = style;
        this.vat = vat;
        this.priceAsMain = priceAsMain;
        this.priceAsAddin = priceAsAddin;
        this.priceAsMenuItem = priceAsMenuItem;
        this.saleableAsMain = saleableAsMain;
        this.saleableAsAddin = saleableAsAddin;
        this.hasAddins = hasAddins;
        this.isSoldByWeight = isSoldByWeight;
        this.printMode = printMode;
        this.saleFormatId = saleFormatId;
        this.saleFormatPriority = saleFormatPriority;
        this.hasMoreFormats = hasMoreFormats;
        this.saleFormatName = saleFormatName;
        this.saleFormatRatio = saleFormatRatio;
        this.askForPreparationNotes = askForPreparationNotes;
        this.isMenu = isMenu;
        this.requiresCouponCode = requiresCouponCode;
        this.askForAddins = askForAddins;
        this.isAvailable = isAvailable;
        this.barcode = barcode;
        this.hasLotControlOnSale = hasLotControlOnSale;
        this.adjustIngredientsOnSale = adjustIngredientsOnSale;
        this.origin = origin;
        this.isSoldBySizeAndColor = isSoldBySizeAndColor;
        this.priceLookUpCode = priceLookUpCode;
    }

    /// <summary>
    /// Every getter returns its field as stored; none of them computes or validates anything.
    /// </summary>
    public int Id => id;
    public string Name => name;
    public string Family => family;
    public string Barcode => barcode;
    public Style Style => style;
    public Vat Vat => vat;
    public decimal? PriceAsMain => priceAsMain;
    public decimal? PriceAsAddin => priceAsAddin;
    public decimal? PriceAsMenuItem => priceAsMenuItem;
    /// <summary>
    /// SaleFormatRatio is a plain decimal, so unlike the three prices it always has a value.
    /// </summary>
    public decimal SaleFormatRatio => saleFormatRatio;
    public bool SaleableAsMain => saleableAsMain;
    public bool SaleableAsAddin => saleableAsAddin;
    public bool HasAddins => hasAddins;
    public int? PreparationTypeId => preparationTypeId;
    public int? PreparationOrderId => preparationOrderId;
    public int PriceListId => priceListId;
    public bool IsSoldByWeight => isSoldByWeight;
    public ProductPrintMode PrintMode => printMode;
    public int SaleFormatId => saleFormatId;
    public int SaleFormatPriority => saleFormatPriority;
    public bool HasMoreFormats => hasMoreFormats;
    public string SaleFormatName => saleFormatName;
    public bool AskForPreparationNotes => askForPreparationNotes;
    public bool IsMenu => isMenu;
    public bool RequiresCouponCode => requiresCouponCode;
    public bool IsAvailable => isAvailable;
    public bool AskForAddins => askForAddins;
    public bool HasLotControlOnSale => hasLotControlOnSale;
    public bool AdjustIngredientsOnSale => adjustIngredientsOnSale;
    public ProductOrigin Origin => origin;
    public string PriceLookUpCode => priceLookUpCode;
    public bool IsSoldBySizeAndColor => isSoldBySizeAndColor;

    /// <summary>
    /// Compares every field, with strings compared by ordinal value. Style and Vat go through
    /// object.Equals, which treats two nulls as equal. It does not test other for null, so it
    /// relies on the caller having done so.
    /// </summary>
    protected bool Equals(PricedProduct other)
    {
        return id == other.id &&
               name == other.name &&
               barcode == other.barcode &&
               family == other.family &&
               Equals(style, other.style) &&
               Equals(vat, other.vat) &&
               priceListId == other.priceListId &&
               priceAsMain == other.priceAsMain &&
               priceAsAddin == other.priceAsAddin &&
               priceAsMenuItem == other.priceAsMenuItem &&
               saleableAsMain == other.saleableAsMain &&
               saleableAsAddin == other.saleableAsAddin &&
               hasAddins == other.hasAddins &&
               preparationTypeId == other.preparationTypeId &&
               preparationOrderId == other.preparationOrderId &&
               isSoldByWeight == other.isSoldByWeight &&
               printMode == other.printMode &&
               saleFormatId == other.saleFormatId &&
               saleFormatPriority == other.saleFormatPriority &&
               hasMoreFormats == other.hasMoreFormats &&
               saleFormatName == other.saleFormatName &&
               saleFormatRatio == other.saleFormatRatio &&
               askForPreparationNotes == other.askForPreparationNotes &&
               isMenu == other.isMenu &&
               requiresCouponCode == other.requiresCouponCode &&
               isAvailable == other.isAvailable &&
               askForAddins == other.askForAddins &&
               hasLotControlOnSale == other.hasLotControlOnSale &&
               isSoldBySizeAndColor == other.isSoldBySizeAndColor && 
               adjustIngredientsOnSale == other.adjustIngredientsOnSale &&
               origin == other.origin &&
               priceLookUpCode == other.priceLookUpCode;
    }

    /// <summary>
    /// The GetType test means an instance of a derived class never equals a plain PricedProduct,
    /// and the reverse holds too, which keeps Equals symmetric.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        if (ReferenceEquals(this, obj)) return true;
        return obj.GetType() == GetType() && Equals((PricedProduct) obj);
    }

    /// <summary>
    /// Folds every field into one int by multiplying the running value by 397 and XOR-ing in the
    /// next field's hash; null references contribute 0. In the default unchecked context the
    /// products wrap around instead of throwing.
    /// </summary>
    public override int GetHashCode()
    {
        // Starts from id. For id 5 and a name hash h, the next step gives 5 * 397 ^ h = 1985 ^ h.
        var hashCode = id;
        hashCode = hashCode*397 ^ (name != null ? name.GetHashCode() : 0);
        hashCode = hashCode*397 ^ (barcode != null ? barcode.GetHashCode() : 0);
        hashCode = hashCode*397 ^ (family != null ? family.GetHashCode() : 0);
        hashCode = hashCode*397 ^ (style != null ? style.GetHashCode() : 0);
        hashCode = hashCode*397 ^ (vat != null ? vat.GetHashCode() : 0);
        hashCode = hashCode*397 ^ priceListId;
        // A nullable with no value hashes to 0, so a missing price mixes in like a null reference.
        hashCode = hashCode*397 ^ priceAsMain.GetHashCode();
        hashCode = hashCode*397 ^ priceAsAddin.GetHashCode();
        hashCode = hashCode*397 ^ priceAsMenuItem.GetHashCode();
        hashCode = hashCode*397 ^ saleableAsMain.GetHashCode();
        hashCode = hashCode*397 ^ saleableAsAddin.GetHashCode();
        hashCode = hashCode*397 ^ hasAddins.GetHashCode();
        hashCode = hashCode*397 ^ preparationTypeId.GetHashCode();
        hashCode = hashCode*397 ^ preparationOrderId.GetHashCode();
        hashCode = hashCode*397 ^ isSoldByWeight.GetHashCode();
        // Enums are cast to their int value, the same way the int fields are mixed in directly.
        hashCode = hashCode*397 ^ (int) printMode;
        hashCode = hashCode*397 ^ saleFormatId;
        hashCode = hashCode*397 ^ saleFormatPriority;
        hashCode = hashCode*397 ^ hasMoreFormats.GetHashCode();
        hashCode = hashCode*397 ^ (saleFormatName != null ? saleFormatName.GetHashCode() : 0);
        // Decimal hashing gives equal hashes for values that compare equal, such as 1.0m and
        // 1.00m, which matches the == test in Equals.
        hashCode = hashCode*397 ^ saleFormatRatio.GetHashCode();
        hashCode = hashCode*397 ^ askForPreparationNotes.GetHashCode();
        hashCode = hashCode*397 ^ isMenu.GetHashCode();
        hashCode = hashCode*397 ^ requiresCouponCode.GetHashCode();
        hashCode = hashCode*397 ^ isAvailable.GetHashCode();
        hashCode = hashCode*397 ^ askForAddins.GetHashCode();
        hashCode = hashCode*397 ^ hasLotControlOnSale.GetHashCode();
        hashCode = hashCode*397 ^ isSoldBySizeAndColor.GetHashCode();
        hashCode = hashCode*397 ^ adjustIngredientsOnSale.GetHashCode();
        hashCode = hashCode*397 ^ (int) origin;
        // This is the last field; the result is returned as it stands, negative values included.
        hashCode = hashCode*397 ^ (priceLookUpCode != null ? priceLookUpCode.GetHashCode() : 0);
        return hashCode;
    }
}
