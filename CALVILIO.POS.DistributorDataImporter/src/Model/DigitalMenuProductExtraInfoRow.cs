/*
 * Maps a row that gives a product's name and text for the digital menu, keyed by the product name.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class DigitalMenuProductExtraInfoRow : Row
	{
		public DigitalMenuProductExtraInfoRow(DataRow row) : base(row)
		{
		}

		public string ProductName => row.GetString("Nombre producto");

		public string Name => row.GetString("Nombre en carta digital");

		public string Text => row.GetString("Texto en carta digital");
	}
}
