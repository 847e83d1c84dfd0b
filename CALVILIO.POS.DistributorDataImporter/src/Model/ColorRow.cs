/*
 * Exposes a colour sheet row's name and value, read from the row again on each access.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class ColorRow : Row
	{
		public ColorRow(DataRow row)
			: base(row)
		{
		}

		public string Name => row.GetString("Nombre");

		public string Value => row.GetString("Valor");
	}
}
