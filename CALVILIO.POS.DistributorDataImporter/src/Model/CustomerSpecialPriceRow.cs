/*
 * Maps a row of customer-specific prices for a sale format, with separate main, add-in and menu
 * supplement prices.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class CustomerSpecialPriceRow : Row
	{
		public CustomerSpecialPriceRow(DataRow row)
			: base(row)
		{
		}

		public bool HasCustomer => !string.IsNullOrEmpty(CustomerName);

		public bool HasSaleFormat => !string.IsNullOrEmpty(SaleFormatName);

		public string SaleFormatName => row.GetString("Formato");

		public string CustomerName => row.GetString("Cliente");

		public decimal? Main => row.GetNullableDecimal("Precio");

		public decimal? Addin => row.GetNullableDecimal("Añadido");

 		public decimal? MenuItem => row.GetNullableDecimal("Supl. Menú");

		/// <summary>
		/// Each Has check parses its cell again: it is true only when the cell is non-blank, and a
		/// badly formatted price throws here too.
		/// </summary>
		public bool HasMainPrice => Main != null;

		public bool HasAddinPrice => Addin != null;

		public bool HasMenuItemPrice => MenuItem != null;
	}
}
