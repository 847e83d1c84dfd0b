/*
 * Extension helpers that turn spreadsheet cells held in DataRow and DataColumn objects into typed
 * values for the import rows. GetString is the base reader: it trims the cell and yields an empty
 * string when the column is absent, so every nullable getter returns null for both a blank cell
 * and a missing column. The parsers throw on bad text, and the IsValid methods wrap them in
 * try/catch so a caller can check a cell before reading it.
 */
using System;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using JetBrains.Annotations;

namespace CALVILIO.POS.DistributorDataImporter
{
    public static class DataExtensions
    {
        /// <summary>
        /// Both sides are trimmed and case is ignored, so " Madrid" equals "MADRID ".
        /// </summary>
        public static bool IsSqlEqualTo([NotNull] this string s1, string s2) =>
            string.Compare(s1.Trim(), s2.Trim(), ignoreCase: true) == 0;

        /// <summary>
        /// DBNull cells become an empty string through ToString, so a row of nulls and blank or
        /// whitespace-only cells counts as empty.
        /// </summary>
        public static bool IsEmpty(this DataRow row) => row.ItemArray
            .Select(x => x.ToString().Trim())
            .All(x => x == String.Empty);
        
        public static bool HasColumn(this DataRow row, string column) => row.Table.Columns.Contains(column);

        public static bool? GetNullableBool(this DataRow row, string column)
        {
            var value = row.GetString(column);
            if (value == string.Empty) return null; 
            
            // Any text not in the list, such as "no" or "0", gives false rather than null; " Sí "
            // is trimmed by GetString and matches.
            return Regex.IsMatch(value, "^(si|sí|1|yes|y|s|true|verdadero)$", RegexOptions.IgnoreCase);
        }
        
        /// <summary>
        /// Alpha is dropped: R=255, G=128, B=0 becomes "#FF8000".
        /// </summary>
        public static string ToHtmlColor(this Color color) => $"#{color.R:X2}{color.G:X2}{color.B:X2}";

        public static string GetString(this DataRow row, string column) => 
            row.Table.Columns.Contains(column) ? row[column].ToString()!.Trim() : string.Empty;

        public static decimal? GetNullableDecimal(this DataRow row, string column, int decimalPlaces = 2) 
        {
            var value = row.GetString(column);
            if (value == string.Empty) return null;

            const NumberStyles defaultDecimalNumberStyle = NumberStyles.Any;
            // NumberStyles.Any accepts signs, thousands separators, currency symbols and exponents
            // under the current culture; unparsable text throws, and the result is rounded to
            // decimalPlaces through the project's Math.Round.
            return CALVILIO.POS.Common.Ordering.Math.Round(decimal.Parse(value, defaultDecimalNumberStyle), decimalPlaces);
        }
        
        public static int? GetNullableInt(this DataRow row, string column) 
        {
            var value = row.GetString(column);
            if (value == string.Empty) return null;

            const NumberStyles defaultIntegerNumberStyle = NumberStyles.Any;
            // Parsed under the current culture; text that is not a number throws instead of
            // returning null.
            return int.Parse(value, defaultIntegerNumberStyle);
        }
        
        public static TimeSpan? GetNullableTimeSpan(this DataRow row, string column) 
        {
            var value = row.GetString(column);
            if (value == string.Empty) return null;

            // Fixed hours-and-minutes layout under the invariant culture, so "09:30" gives 9 hours
            // 30 minutes; other layouts throw.
            return TimeSpan.ParseExact(value, "hh\\:mm", CultureInfo.InvariantCulture);
        }

        public static Color GetColor(this DataRow row, string column)
        {
            var value = row.GetString(column);
            
            if (string.IsNullOrEmpty(value))
            {
                // A blank cell or a missing column falls back to the shared default background
                // colour.
                return Style.DefaultBackColor;
            }

            // Bare hex such as "FF0000" becomes "0xFF0000" so FromHtml reads it as a number;
            // values starting with "#" pass through as HTML hex.
            if (!value.StartsWith("0x") && !value.StartsWith("#"))
            {
                value = "0x" + value;
            }

            return ColorTranslator.FromHtml(value);
        }

        public static WhenAskForTableCompanions GetWhenAskForTableCompanions(this DataRow row, string column)
        {
            var value = row.GetString(column);
            // Matching is on the lowercased Spanish label; a blank or unknown cell falls through
            // to the exception.
            switch (value.ToLower())
            {
                case "nunca":
                    return WhenAskForTableCompanions.Never;
                case "al abrir":
                    return WhenAskForTableCompanions.OnOpenDocument;
                case "al cerrar":
                    return WhenAskForTableCompanions.OnCloseDocument;
            }

            throw new ArgumentException("El valor '{0}' para pedir comensales no es válido".F(value));
        }
        
        public static WhenAskForFriendlyName GetWhenAskForFriendlyName(this DataRow row, string column)
        {
            var value = row.GetString(column);
            // Same scheme as the table-companions reader, with labels for opening and closing a
            // ticket.
            switch (value.ToLower())
            {
                case "nunca":
                    return WhenAskForFriendlyName.Never;
                case "al abrir ticket":
                    return WhenAskForFriendlyName.OnOpenTicket;
                case "al cerrar ticket":
                    return WhenAskForFriendlyName.OnCloseTicket;
            
            }

            throw new ArgumentException("El valor '{0}' para pedir identificador de ticket no es válido".F(value));
        }

        public static bool IsValidColor(this DataRow row, string column)
        {
            // Any exception from the parser counts as invalid; nothing is rethrown.
            try
            {
                row.GetColor(column);
                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool IsValidWhenAskTableCompanions(this DataRow row, string column)
        {
            try
            {
                row.GetWhenAskForTableCompanions(column);
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public static bool IsValidWhenAskForFriendlyName(this DataRow row, string column)
        {
            try
            {
                row.GetWhenAskForFriendlyName(column);
                return true;
            }
            catch
            {
                return false;
            }
        }
        
        public static bool IsValidNullableTimeSpan(this DataRow row, string column)
        {
            try
            {
                row.GetNullableTimeSpan(column);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static bool IsEmpty(this DataColumn column) => 
            column.Table.Rows.Cast<DataRow>().All(row => row[column] == DBNull.Value || Equals(row[column], string.Empty));

        public static bool IsTypeCompatibleWith<T>(this DataColumn column) => 
            column.IsEmpty() || column.DataType == typeof (T);

    }
}
