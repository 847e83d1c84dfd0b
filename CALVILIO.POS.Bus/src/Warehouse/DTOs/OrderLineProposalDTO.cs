/*
 * Proposes one purchase order line: product, quantity, price, cash discount, discount rate,
 * regular supplier and notes. IsFromPurchaseCondition flags values taken from a purchase
 * condition.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class OrderLineProposalDTO
	{
		public OrderLineProposalDTO()
		{
			// Product starts as an empty PurchasedProductDTO rather than null.
			Product = new PurchasedProductDTO();
			Qty = 0;
			Price = 0;
			CashDiscount = 0;
			DiscountRate = 0;
			IsFromPurchaseCondition = false;
			RegularSupplierId = 0;
			Notes = "";
		}

		public PurchasedProductDTO Product { get; set; }
		public decimal Qty { get; set; }
		public decimal Price { get; set; }
		public decimal CashDiscount { get; set; }
		public decimal DiscountRate { get; set; }
		public bool IsFromPurchaseCondition { get; set; }
		public int RegularSupplierId { get; set; }
		public string Notes { get; set; }
	}
}
