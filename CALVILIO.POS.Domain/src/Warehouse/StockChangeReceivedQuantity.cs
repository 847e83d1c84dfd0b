/*
 * Immutable record of how much of one stock change line arrived, in sale units and in which lot.
 * StockChange.Receive uses it to compare against the original line.
 */
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class StockChangeReceivedQuantity
	{
		private readonly int lineId;
		private readonly decimal quantityInSaleUnit;
		private readonly PurchasedLot lot;

		public StockChangeReceivedQuantity(int lineId, decimal quantityInSaleUnit, PurchasedLot lot)
		{
			// A positive id is required so the entry can be matched to an existing line.
			Check.Require(lineId > 0, "La línea debe estar guardada");
			Check.Require(quantityInSaleUnit != decimal.Zero, "No se pueden recibir líneas con cantidad cero");

			this.lineId = lineId;
			this.quantityInSaleUnit = quantityInSaleUnit;
			this.lot = lot;
		}

		public int LineId
		{
			get { return lineId; }
		}

		public decimal QuantityInSaleUnit
		{
			get { return quantityInSaleUnit; }
		}

		public PurchasedLot Lot
		{
			// A null lot reads as PurchasedLot.Null, so the lot checks in StockChange can read
			// LotId without a null test.
			get { return lot ?? PurchasedLot.Null; }
		}
	}
}
