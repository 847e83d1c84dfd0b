/*
 * Immutable record of a close date for one warehouse, identified by its id and name.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class WarehouseCloseDate
	{
		private readonly int warehouseId;
		private readonly string warehouseName;
		private readonly DateTime date;

		/// <summary>
		/// Requires a positive id and a non-empty name; the date is taken as given, with no range
		/// check.
		/// </summary>
		public WarehouseCloseDate(int warehouseId, string warehouseName, DateTime date)
		{
			Check.Require(warehouseId > 0, "El ID del almacén debe ser mayor que 0.");
			Check.Require(!warehouseName.IsNullOrEmpty(), "El nombre del almacén no puede ser nulo o vacío");

			this.warehouseId = warehouseId;
			this.warehouseName = warehouseName;
			this.date = date;
		}

		public int WarehouseId
		{
			get { return warehouseId; }
		}

		public string WarehouseName
		{
			get { return warehouseName; }
		}

		public DateTime Date
		{
			get { return date; }
		}
	}
}
