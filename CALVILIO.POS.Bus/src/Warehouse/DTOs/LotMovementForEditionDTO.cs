/*
 * Carries one lot movement open for editing: its date, movement type, quantity in the sale unit,
 * warehouse id and name, and a reference text.
 */
using System;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class LotMovementForEditionDTO
	{
		#region Constructor

		public LotMovementForEditionDTO()
		{
			Id = 0;
			// The default date comes from SystemTime.Now() rather than DateTime.Now, so a new
			// instance takes whatever clock SystemTime returns.
			Date = SystemTime.Now();
			// Unless it is overwritten, a new instance is a purchase movement.
			MovementType = MovementType.Purchase;
			QuantityInSaleUnit = 0;
			WarehouseId = 0;
			WarehouseName = string.Empty;
			Reference = string.Empty;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public DateTime Date { get; set; }
		public MovementType MovementType { get; set; }
		public decimal QuantityInSaleUnit { get; set; }
		public int WarehouseId { get; set; }
		public string WarehouseName { get; set; }
		public string Reference { get; set; }

		#endregion
	}
}
