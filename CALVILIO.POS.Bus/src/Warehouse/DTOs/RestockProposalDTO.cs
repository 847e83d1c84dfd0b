/*
 * Proposes restocking one product. It holds min, max, current and pending stock in sale units, the
 * quantity to order in purchase units, the price, the last discounts and the regular supplier.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class RestockProposalDTO
{
    public RestockProposalDTO()
    {
        Product = new PurchasedProductDTO();
        MinStockInSaleUnits = decimal.Zero;
        MaxStockInSaleUnits = decimal.Zero;
        CurrentStockInSaleUnits = decimal.Zero;
        RestockQtyInPurchaseUnits = decimal.Zero;
        PricePerPurchaseUnit = decimal.Zero;
        // These two fields are nullable yet start at zero, not null; a null has to be assigned
        // explicitly.
        LastDiscountPercentage = new decimal?(decimal.Zero);
        LastCashDiscount = new decimal?(decimal.Zero);
        PendingQtyInSaleUnits = decimal.Zero;
        IsFromPurchaseCondition = false;
        RegularSupplierId = 0;
    }

    public PurchasedProductDTO Product { get; set; }
    public decimal MinStockInSaleUnits { get; set; }
    public decimal MaxStockInSaleUnits { get; set; }
    public decimal CurrentStockInSaleUnits { get; set; }
    public decimal RestockQtyInPurchaseUnits { get; set; }
    public decimal PricePerPurchaseUnit { get; set; }
    public decimal? LastCashDiscount { get; set; }
    public decimal? LastDiscountPercentage { get; set; }
    public decimal PendingQtyInSaleUnits { get; set; }
    public bool IsFromPurchaseCondition { get; set; }
    public int RegularSupplierId { get; set; }
}
