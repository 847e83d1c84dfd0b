/*
 * Reads one commercial-condition row. Names and unit come back as text, and prices and discounts
 * as nullable decimals. The Desde and Hasta bounds are parsed by ToDateTime from day-first text,
 * and any text matching none of the accepted patterns becomes null.
 */
using System;
using System.Data;
using System.Globalization;

namespace CALVILIO.POS.DistributorDataImporter.Model
{
    public class PurchaseConditionRow : Row
    {
        public PurchaseConditionRow(DataRow row)
            : base(row)
        {
        }

        public string ProductName => row.GetString("Producto");
        public string SupplierName => row.GetString("Proveedor");
        public string WarehouseName => row.GetString("Almacén");
        public string Unit => row.GetString("Unidad");
        public DateTime? FromDate => ToDateTime(row.GetString("Desde"));
        public DateTime? ToDate => ToDateTime(row.GetString("Hasta"));
        public decimal? Price => row.GetNullableDecimal("Precio", 2);
        public decimal? DiscountPercentage => row.GetNullableDecimal("Dto %", 3);
        public decimal? CashDiscount => row.GetNullableDecimal("Dto €", 2);

        /// <summary>
        /// Tries each pattern with the invariant culture, day before month, with "/" or "-"
        /// separators and an optional 24-hour time. For example, a day-month-year text followed by
        /// "9:30" matches "dd/MM/yyyy H:mm". Fractional seconds are accepted only with the "/"
        /// separator. Year-first text, or a single-digit day that "dd" does not accept, fails every
        /// pattern and returns null.
        /// </summary>
        private static DateTime? ToDateTime(string value)
        {
            var formats = new string[] {
                "dd/MM/yyyy",
                "dd/MM/yyyy H:mm",
                "dd/MM/yyyy H:mm:ss",
                "dd/MM/yyyy H:mm:ss.fff",
                "dd/MM/yyyy HH:mm",
                "dd/MM/yyyy HH:mm:ss",
                "dd/MM/yyyy HH:mm:ss.fff",
                "dd-MM-yyyy",
                "dd-MM-yyyy H:mm",
                "dd-MM-yyyy H:mm:ss",
                "dd-MM-yyyy HH:mm",
                "dd-MM-yyyy HH:mm:ss"
            };
            // Trim plus the white-space styles let extra spaces through around and between the
            // date and time parts.
            if (DateTime.TryParseExact(value.Trim(), formats, CultureInfo.InvariantCulture, 
                DateTimeStyles.AllowLeadingWhite | 
                DateTimeStyles.AllowTrailingWhite | 
                DateTimeStyles.AllowInnerWhite | 
                DateTimeStyles.RoundtripKind, out DateTime result))
            {
                return result;
            }

            return default(DateTime?);
        }
    }
}
