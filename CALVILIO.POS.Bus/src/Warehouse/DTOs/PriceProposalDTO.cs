/*
 * Proposes a purchase price for a product and unit: price, cash discount, discount percentage and
 * supplier reference. It also flags whether these come from a purchase condition.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class PriceProposalDTO
	{
		public PriceProposalDTO()
		{
			Price = 0;
			CashDiscount = 0;
			DiscountPercentage = 0;
			SupplierReference = "";
			IsFromPurchaseCondition = false;
			ProductId = 0;
			UnitId = 0;
		}

		public decimal Price { get; set; }
		public decimal CashDiscount { get; set; }
		public decimal DiscountPercentage { get; set; }
		public string SupplierReference { get; set; }
		public bool IsFromPurchaseCondition { get; set; }
		public int ProductId { get; set; }
		public int UnitId { get; set; }
	}
}
