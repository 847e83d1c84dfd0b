/*
 * Models one line of a purchase order: the purchased product, the quantity ordered and the
 * quantity delivered so far (both in purchase units), the unit price, a discount rate and a cash
 * discount. The ordered and delivered quantities must keep the same sign, and both the
 * ordered-quantity setter and Deliver reject any combination whose product is negative. Line
 * totals and the effective cash discount rate are not stored. A private LineAmountHelper
 * recomputes them on each read from the ordered quantity, price, discount rate and cash discount.
 * Failures surface either as Check.Require contract failures or as localized DomainExceptions.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class PurchaseOrderLine : Entity<PurchaseOrderLine>
	{
		private PurchasedProduct product;
		private decimal cashDiscount;
		private decimal discountRate;
		/// <summary>
		/// Created in the protected constructor, which the public constructor chains to through
		/// this(), so every instance has one before any amount is read.
		/// </summary>
		private readonly LineAmountHelper amountHelper;

		private decimal orderedQuantityInPurchaseUnit; // cantidad pedida en unidad de compras
		private decimal deliveredQuantityInPurchaseUnit; // cantidad recibida en unidad de compras

		protected PurchaseOrderLine()
		{
			amountHelper = new LineAmountHelper();
		}

		public PurchaseOrderLine(PurchasedProduct product, decimal orderedQuantityInPurchaseUnit, 
			decimal pricePerUnit, bool hasPurchaseConditionApplied) : this()
		{
			Check.Require(product != null, "El producto no puede ser nulo");
			this.product = product;
			// Runs while the delivered quantity is still zero, so the sign check in the setter
			// accepts any ordered value, including a negative one.
			OrderedQuantityInPurchaseUnit = orderedQuantityInPurchaseUnit;
			this.PricePerPurchaseUnit = pricePerUnit;
			this.HasPurchaseConditionApplied = hasPurchaseConditionApplied;
			this.deliveredQuantityInPurchaseUnit = 0;
		}

		public PurchasedProduct Product
		{
			get { return product; }
			set { 
				Check.Require(value != null, "El producto no puede ser nulo");
				product = value; }
		}

		public decimal OrderedQuantityInPurchaseUnit
		{
			get { return orderedQuantityInPurchaseUnit; }
			set
			{ 
				// A product of zero or more means both quantities share a sign or one of them is
				// zero. With 5 delivered, setting -2 gives -10 and fails. The check uses the
				// unrounded value, and rounding to three decimals comes after it.
				Check.Require(value * deliveredQuantityInPurchaseUnit >= 0, "Cantidad pedida y servida han de tener el mismo signo");
				orderedQuantityInPurchaseUnit = Common.Ordering.Math.Round(value, 3);
			}
		}
		public decimal DeliveredQuantityInPurchaseUnit {
			get { return deliveredQuantityInPurchaseUnit; }
		}

		public bool HasPurchaseConditionApplied { get; set; }

		/// <summary>
		/// Adds to the running delivered total, so a negative argument reduces it. The sign check
		/// runs after the addition: on a line ordering 10 with nothing delivered, delivering -12
		/// gives -120 and throws a DomainException naming the product.
		/// </summary>
		public void Deliver(decimal additionalQuantityInPurchaseUnits)
		{
			deliveredQuantityInPurchaseUnit += additionalQuantityInPurchaseUnits;
			if (orderedQuantityInPurchaseUnit*deliveredQuantityInPurchaseUnit < 0)
			{
				throw new DomainException(Localize.Text(Res.Msg.MSG_INVALID_DELIVERED_QUANTITY_SIGN, Product.Name));
			}
		}

		public decimal PricePerPurchaseUnit { get; set; }

		public decimal DiscountRate
		{
			get { return discountRate; }
			set
			{
				// Both bounds are inclusive, so 0 and 1 are accepted. A 15% discount is stored as
				// 0.15, and DiscountPercentage then reports 15.
				if (value > decimal.One || value < decimal.Zero)
				{
					throw new DomainException(Localize.Text(Res.Msg.MSG_DISCOUNT_RATE_MUST_BE_IN_RANGE));
				}

				discountRate = value;
			}
		}
		public bool HasDiscountRate { get { return discountRate != 0m; } }

		public decimal CashDiscount
		{
			get
			{
				return cashDiscount;
			}
			set
			{
				cashDiscount = value;
			}
		}
		public bool HasCashDiscount { get { return cashDiscount != 0m; } }

		public decimal CashDiscountRate
		{
			get
			{
				// Derived on each read from the ordered quantity, not the delivered one, together
				// with the price, discount rate and cash discount.
				return amountHelper.GetCashDiscountRate(
					OrderedQuantityInPurchaseUnit, PricePerPurchaseUnit, DiscountRate, CashDiscount, 
					5);
			}
		}

		/// <summary>
		/// Precio total de la línea.
		/// </summary>
		public decimal TotalAmount {
			get {
				// Also based on the ordered quantity, so deliveries do not change the line total.
				return amountHelper.GetTotalAmount(
					OrderedQuantityInPurchaseUnit, PricePerPurchaseUnit, DiscountRate, CashDiscount,
					5);
			} 
		}

		public decimal DiscountPercentage
		{
			get { return discountRate* 100; }
		}

		public override string ToString()
		{
			return $"Línea de Albarán de Entrada/{Id}";
		}

		private string notes = "";

		public virtual string Notes {
			get { return notes; }
			set
			{
				Check.Require(notes != null, "Las notas no pueden ser nulas");
				notes = value;
			}
		}
	}
}
