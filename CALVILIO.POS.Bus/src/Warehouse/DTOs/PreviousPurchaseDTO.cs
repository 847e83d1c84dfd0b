/*
 * Records one earlier purchase of a product in a given unit: price per purchase unit, cash
 * discount, discount percentage and quantity. It also holds the incoming delivery note's id,
 * serie, number and supplier document number, plus the date.
 */
using System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class PreviousPurchaseDTO
	{
		#region Constructor

		public PreviousPurchaseDTO()
		{
			ProductId = 0;
			UnitId = 0;
			PricePerPurchaseUnit = 0m;
			CashDiscount = 0m;
			DiscountPercentage = 0m;
			QuantityInPurchaseUnit = 0m;
			IncomingDeliveryNoteId = 0;
			IncomingDeliveryNoteSerie = string.Empty;
			IncomingDeliveryNoteNumber = 0;
			IncomingDeliveryNoteSupplierDocumentNumber = string.Empty;
			// Date is a non-nullable DateTime, so it starts at DateTime.MinValue rather than null.
			// Code that reads it cannot tell an unset date from a null one.
			Date = DateTime.MinValue;
		}

		#endregion

		#region Properties

		public int ProductId { get; set; }
		public int UnitId { get; set; }
		public decimal PricePerPurchaseUnit { get; set; }
		public decimal CashDiscount { get; set; }
		public decimal DiscountPercentage { get; set; }
		public decimal QuantityInPurchaseUnit { get; set; }
		public int IncomingDeliveryNoteId { get; set; }
		public string IncomingDeliveryNoteSerie { get; set; }
		public int IncomingDeliveryNoteNumber { get; set; }
		public string IncomingDeliveryNoteSupplierDocumentNumber { get; set; }
		public DateTime Date { get; set; }
		#endregion
	}
}
