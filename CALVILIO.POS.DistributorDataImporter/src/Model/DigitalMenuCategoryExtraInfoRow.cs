/*
 * Maps a row that gives a category's name and text for the digital menu, keyed by the category
 * name.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class DigitalMenuCategoryExtraInfoRow : Row
	{
		public DigitalMenuCategoryExtraInfoRow(DataRow row) : base(row)
		{
		}

		public string CategoryName => row.GetString("Nombre categoría");

		public string Name => row.GetString("Nombre en carta digital");

		public string Text => row.GetString("Texto en carta digital");
	}
}
