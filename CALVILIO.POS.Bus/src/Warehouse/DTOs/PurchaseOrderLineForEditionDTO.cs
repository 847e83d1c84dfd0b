/*
 * Holds an editable purchase-order line and gives it value equality. Two instances with the same
 * id, product, price, quantities and discounts compare equal. The public Equals(object) rejects
 * null and other runtime types, then calls the protected field comparison. GetHashCode combines
 * the fields with a repeated multiply-by-397-and-xor step.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseOrderLineForEditionDTO
{
    public PurchaseOrderLineForEditionDTO()
    {
        Id = 0;
        Product = new PurchasedProductDTO();
        PricePerPurchaseUnit = decimal.Zero;
        OrderedQuantityInPurchaseUnit = decimal.Zero;
        DiscountPercentage = decimal.Zero;
        CashDiscount = decimal.Zero;
        DeliveredQuantityInPurchaseUnits = decimal.Zero;
        Notes = "";
    }

    public int Id { get; set; }
    public PurchasedProductDTO Product { get; set; }
    public decimal PricePerPurchaseUnit { get; set; }
    public decimal OrderedQuantityInPurchaseUnit { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public decimal DeliveredQuantityInPurchaseUnits { get; set; }
    public bool HasPurchaseConditionApplied { get; set; }
    public string Notes { get; set; }

    /// <summary>
    /// Compares Id, Product and the five decimal fields. Product goes through the static
    /// object.Equals, which returns true when both are null, false when only one is null, and
    /// otherwise calls Product's own Equals.
    /// </summary>
    protected bool Equals(PurchaseOrderLineForEditionDTO other)
    {
        return Id == other.Id && Equals(Product, other.Product)
                              && PricePerPurchaseUnit == other.PricePerPurchaseUnit
                              && OrderedQuantityInPurchaseUnit == other.OrderedQuantityInPurchaseUnit
                              && DiscountPercentage == other.DiscountPercentage
                              && CashDiscount == other.CashDiscount
                              && DeliveredQuantityInPurchaseUnits == other.DeliveredQuantityInPurchaseUnits;
    }

    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;
        if (ReferenceEquals(this, obj))
            return true;
        // Requires an exact runtime type match, so a subclass instance never equals a base
        // instance and a.Equals(b) agrees with b.Equals(a).
        if (obj.GetType() != GetType())
            return false;
        return Equals((PurchaseOrderLineForEditionDTO)obj);
    }

    public override int GetHashCode()
    {
        // Unchecked lets the repeated multiply by 397 wrap on overflow instead of throwing. For
        // example, Id 10 gives 3970 before the Product hash is xored in.
        unchecked
        {
            var hashCode = Id;
            hashCode = (hashCode * 397) ^ (Product != null ? Product.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ PricePerPurchaseUnit.GetHashCode();
            hashCode = (hashCode * 397) ^ OrderedQuantityInPurchaseUnit.GetHashCode();
            hashCode = (hashCode * 397) ^ DiscountPercentage.GetHashCode();
            hashCode = (hashCode * 397) ^ CashDiscount.GetHashCode();
            hashCode = (hashCode * 397) ^ DeliveredQuantityInPurchaseUnits.GetHashCode();
            hashCode = (hashCode * 397) ^ Notes.GetHashCode();
            return hashCode;
        }
    }
}
