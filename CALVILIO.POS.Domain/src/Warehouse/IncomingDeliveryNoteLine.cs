/*
 * A single product line of an incoming delivery note, holding quantity and price in the purchase
 * unit, its own discounts, an optional lot and a link to a purchase order line. Setters pass
 * values through Math.Round, to 3 decimals for quantity, 5 for price and cash discount, and 4 for
 * discount rate, so stored figures keep a fixed precision. The total and the cash-discount rate
 * are worked out by LineAmountHelper at 5 decimals from those stored figures. Product, quantity,
 * price and discounts have internal setters, so code outside the assembly cannot change them after
 * construction.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Warehouse
{

  public class IncomingDeliveryNoteLine : POS.Common.Entity<IncomingDeliveryNoteLine>
	{
    #region Fields
    private PurchasedProduct product;
    private decimal cashDiscount;
    private decimal discountRate;
    private PurchasedLot lot;
    private decimal quantityInPurchaseUnit;
    private decimal pricePerPurchaseUnit;
    
    private readonly LineAmountHelper amountHelper;
    private string notes="";
    #endregion

    #region Constructor
    /// <summary>
    /// Leaves product null but still creates the amount helper that the computed totals depend on.
    /// </summary>
    protected IncomingDeliveryNoteLine()
    {
      amountHelper = new LineAmountHelper();
    }


    public IncomingDeliveryNoteLine(PurchasedProduct product, decimal quantityInPurchaseUnit, decimal pricePerUnit, bool hasPurchaseConditionApplied) : this()
    {
      Check.Require(product != null, "El producto no puede ser nulo");
     
      this.product = product;
      QuantityInPurchaseUnit = quantityInPurchaseUnit;
      PricePerPurchaseUnit = pricePerUnit;
      HasPurchaseConditionApplied = hasPurchaseConditionApplied;
    }
    #endregion

    #region Properties
    public PurchasedProduct Product
    {
      get { return product; }
      internal set
      {
        Check.Require(value != null, "El producto no puede ser nulo");
        product = value;
      }
    }

    public PurchasedLot Lot
    {
      get { return lot ?? PurchasedLot.Null; }
      // Stores null for PurchasedLot.Null, and the getter maps null back to it, so readers always
      // get a lot object.
      set { lot = Equals(value, PurchasedLot.Null) ? null : value; }
    }

    public bool HasPurchaseConditionApplied { get; set; }


    public decimal QuantityInPurchaseUnit
    {
      get { return quantityInPurchaseUnit; }
      internal set { quantityInPurchaseUnit = Math.Round(value, 3); }
    }

    public int? PurchaseOrderLineId { get; set; }


    public decimal PricePerPurchaseUnit
    {
      get { return pricePerPurchaseUnit; }
      internal set { pricePerPurchaseUnit = Math.Round(value, 5); }
    }

	  public decimal QuantityInSaleUnit
	  {
		  // Converts using the product unit's factor; for example, 2 purchase units with a factor
		  // of 12 give 24.
		  get { return QuantityInPurchaseUnit*product.Unit.UnitToBaseFactor; }
	  }

    public decimal DiscountRate
    {
      get { return discountRate; }
      internal set
      {
        // The range check runs before rounding, so 1.00004 throws even though it would round to 1.
        if (value > 1 || value < 0)
          throw new DomainException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_DISCOUNT_RATE_MUST_BE_IN_RANGE));
        discountRate = Math.Round(value, 4);
      }
    }
    public bool HasDiscountRate
    {
      get { return discountRate != 0; }
    }

    public decimal CashDiscount
    {
      get { return cashDiscount; }
      internal set { cashDiscount = Math.Round(value, 5); }
    }
    public bool HasCashDiscount
    {
      get { return cashDiscount != 0; }
    }
    public decimal CashDiscountRate 
    {
      get
      {
        // Recomputed on each read from the stored quantity, price and both discounts.
        return amountHelper.GetCashDiscountRate(QuantityInPurchaseUnit, PricePerPurchaseUnit, DiscountRate, CashDiscount, 5);
      }
    }
    public decimal TotalAmount
    {
      get
      {
        // Recomputed on every read and never cached, so it follows any internal change to
        // quantity, price or discounts.
        return amountHelper.GetTotalAmount(QuantityInPurchaseUnit, PricePerPurchaseUnit, DiscountRate, CashDiscount, 5);
      }
    }
    public decimal DiscountPercentage
    {
      get
      {
        // Turns the fraction into a percentage; for example, 0.125 gives 12.5.
        return discountRate * 100;
      }
    }
    #endregion

    #region Methods
    public override string ToString()
    {
      return $"Línea de Albarán de Entrada/{Id}";
    }

    public virtual string Notes
    {
      get { return notes; }
      set
      {
        Check.Require(notes!= null, "Las notas no pueden ser nulas");
        notes = value;
      }
    }
    #endregion
  }
}
