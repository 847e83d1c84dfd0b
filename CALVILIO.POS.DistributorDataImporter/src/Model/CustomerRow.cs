/*
 * Maps a customer sheet row to typed properties, reading the row on every access rather than
 * caching. Text columns come back trimmed and are empty when absent; yes/no columns are null when
 * blank and otherwise true only for the accepted yes words.
 */
using System.Data;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
	public class CustomerRow : Row
	{
		public CustomerRow(DataRow row)
			: base(row)
		{
		}

		public string FiscalName => row.GetString("Nombre Fiscal");

		public string BusinessName => row.GetString("Nombre Comercial");

		public string CIF => row.GetString("CIF");

		public string Phone =>row.GetString("Teléfono");

		public string Email => row.GetString("Email");

		public string ContactPerson => row.GetString("Contacto");

		public bool? RequireIdentificationCard => row.GetNullableBool("Requiere Id. Tarjeta");

		public string Street => row.GetString("Dirección");

		public string City => row.GetString("Población");

		public string Region => row.GetString("Provincia");

		public string ZipCode => row.GetString("Código Postal");

		/// <summary>
		/// Rounded to the default two decimal places; text that does not parse throws.
		/// </summary>
		public decimal? DiscountPercentage => row.GetNullableDecimal("% Descuento");

		public string CardNumber => row.GetString("Nº Tarjeta");

		public bool? SendEmailing => row.GetNullableBool("Permitir Emailing");

		public string PriceList => row.GetString("Tarifa");

		public string AccountCode => row.GetString("Cuenta Contable");

		/// <summary>
		/// Checks the same column that AccountCode returns, so the two always agree.
		/// </summary>
		public bool HasAccountCode => !string.IsNullOrEmpty(row.GetString("Cuenta Contable"));

		public bool HasCustomerType => !string.IsNullOrEmpty(row.GetString("Tipo Cliente"));

		public string CustomerType => row.GetString("Tipo Cliente");

		public string Country => row.GetString("País");

		public string DocumentType => row.GetString("Tipo de Documento");
	}
}
