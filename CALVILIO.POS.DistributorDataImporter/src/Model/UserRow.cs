/*
 * Exposes the cells of one user row as typed properties, each read on access from the underlying
 * DataRow by its Spanish column name. Validation flags such as HasValidColor and
 * HasValidAutoClockOutMaxHours sit beside the typed getters, so a cell can be checked without
 * reading its converted value.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class UserRow : Row
	{
		public UserRow(System.Data.DataRow row) : base(row)
        { }

		public string Name => row.GetString("Nombre");
		public string FullName => row.GetString("Nombre y Apellidos");
		public string Password => row.GetString("Clave TPV");
		public string SmartphonePassword => row.GetString("Clave Comandera");
		public string WebAdminPassword => row.GetString("Clave Administración");
		public string CardNumber => row.GetString("Tarjeta");
		public string CardNumber2 => row.GetString("Tarjeta2");
		public string Profile => row.GetString("Perfil");
		public string Language => row.GetString("Idioma");
		public string Street => row.GetString("Calle");
		public string City => row.GetString("Ciudad");
		public string Region => row.GetString("Provincia");
		public string ZipCode => row.GetString("Código postal");
		public string SocialSecurityNumber => row.GetString("Num. Seguridad Social");
		public string NIF => row.GetString("NIF");
		public string Telephone => row.GetString("Teléfono");
		public string Email => row.GetString("Email");
		public string StyleText => row.GetString("Texto botón");
		public bool? ShowInPos => row.GetNullableBool("Mostrar en pantalla de venta");
		public bool? ShowInClockings => row.GetNullableBool("Mostrar en pantalla de fichajes");		
		public bool? IsDeliveryPerson => row.GetNullableBool("Es Repartidor");		
		
		public int? Priority
		{ 
			get
			{
				// Prioridad is optional, so a table without that column yields null instead of a
				// lookup on a missing column.
				if (!row.Table.Columns.Contains("Prioridad")) return null;
				string priority = row.GetString("Prioridad");
				// Blank text gives null. Other text goes through Convert.ToInt32 with the current
				// culture, so 7 gives 7.
				return string.IsNullOrEmpty(priority) ? null : Convert.ToInt32(priority);
			}
			
		}
		
		public string ImageFile => row.GetString("Imagen");		
		public string RawColor => row.GetString("Color");
		public TimeSpan? AutoClockOutMaxHours => row.GetNullableTimeSpan("Max. horas jornada");		
		public bool HasAutoClockMaxHours => AutoClockOutMaxHours != null;		

		public bool HasValidAutoClockOutMaxHours => row.IsValidNullableTimeSpan("Max. horas jornada");		
		public bool HasValidColor => row.IsValidColor("Color");		
		public Color Color =>  row.GetColor("Color");		
		public string CompanyName => row.GetString("Nombre empresa");
		public string CompanyCif => row.GetString("CIF empresa");
		public string CompanyCCC => row.GetString("CCC empresa");

        public bool HasImage => !string.IsNullOrEmpty(ImageFile);
		/// <summary>
		/// True when the Color cell has any text, even text that HasValidColor rejects.
		/// </summary>
		public bool HasColor => !string.IsNullOrEmpty(row.GetString("Color"));

		/// <summary>
		/// Converts Language with getLanguageCode, calling it once per available code, and compares
		/// the result ordinally with each code. If the converter maps the cell to es and the codes
		/// are en and es, the result is true.
		/// </summary>
		public bool ExistsLanguage(IEnumerable<string> availableLanguageCodes, Func<string, string> getLanguageCode)
		{
			return availableLanguageCodes.Any(code => getLanguageCode(Language) == code);
		}
	}
}
