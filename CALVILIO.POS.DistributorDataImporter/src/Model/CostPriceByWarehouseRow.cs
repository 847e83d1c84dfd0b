/*
 * Exposes a cost price per product and warehouse; the cost is kept to five decimal places and is
 * null when blank.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class CostPriceByWarehouseRow : Row
	{
		public CostPriceByWarehouseRow(DataRow row)
			: base(row)
		{
		}

		public string ProductName => row.GetString("Producto");

		public string WarehouseName => row.GetString("Almacén");

		public decimal? CostPrice => row.GetNullableDecimal("Precio Coste", 5);
	}
}
