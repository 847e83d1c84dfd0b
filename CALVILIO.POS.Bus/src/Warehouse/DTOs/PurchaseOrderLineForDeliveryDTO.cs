/*
 * Holds one purchase-order line as offered for delivery: product, unit, price, discounts and
 * total. The quantity still pending sits next to the quantity being delivered now, both in
 * purchase units.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseOrderLineForDeliveryDTO : IWithIdentity
{
    public PurchaseOrderLineForDeliveryDTO()
    {
        Id = 0;
        // Nested DTOs are created up front, so Product and PurchaseUnit are not null on a new
        // line.
        Product = new PurchasedProductDTO();
        PendingQuantityInPurchaseUnit = decimal.Zero;
        PricePerPurchaseUnit = decimal.Zero;
        PurchaseUnit = new UnitOfMeasurementDTO();
        DiscountPercentage = decimal.Zero;
        CashDiscount = decimal.Zero;
        TotalAmount = decimal.Zero;
        // Starts at zero whatever the pending quantity is; the constructor does not copy one into
        // the other.
        DeliveringQuantityInPurchaseUnit = decimal.Zero;
        HasPurchaseConditionApplied = false;
        Notes = "";
    }

    public int Id { get; set; }
    public PurchasedProductDTO Product { get; set; }
    public decimal PendingQuantityInPurchaseUnit { get; set; }
    public decimal PricePerPurchaseUnit { get; set; }
    public UnitOfMeasurementDTO PurchaseUnit { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal DeliveringQuantityInPurchaseUnit { get; set; }
    public bool HasPurchaseConditionApplied { get; set; }
    public string Notes { get; set; }
}
