/*
 * Turns labels into CSV text for export. GetFormattedCsvHeader builds the localized header row and
 * GetFormattedCsvLine builds one row per label, both through ToCsvLine. The two argument lists
 * must stay in the same order, since only position ties a value to its column; a new field must go
 * in at the same place in both. Rows carry no line terminator, so the caller joins them.
 */
using System;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// One column per label field, headed by the CSV_PRODUCT_*_COLUMN texts in their order. Fields
    /// are separated by semicolons, since amounts may carry a decimal comma and the allergens are
    /// joined by commas, and each field is quoted with its quotes doubled. Prices have no currency
    /// symbol and dates are short dates; a missing price or date is an empty field.
    /// </summary>
    public class LabelToCsvFormatter : ILabelToCsvFormatter
    {
        private const string SEPARATOR = ";";

        public string GetFormattedCsvHeader()
        {
            // Twenty-two columns. The header texts are localized on each call, so the header
            // follows the current language.
            return ToCsvLine(
                Localize.Text(Res.Common.CSV_PRODUCT_NAME_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ALLERGENS_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ADDIN_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_MENU_ITEM_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ALTERNATIVE_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ALTERNATIVE_ADDIN_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ALTERNATIVE_MENU_ITEM_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_BARCODE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LOT_NUMBER_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LOT_NOTES_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_EXPIRATION_DATE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_PACKING_DATE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_ACTUAL_QUANTITY_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_REFERENCE_PRICE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_SIZE_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_COLOR_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LINE1_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LINE2_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LINE3_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LINE4_COLUMN),
                Localize.Text(Res.Common.CSV_PRODUCT_LINE5_COLUMN));
        }

        public string GetFormattedCsvLine(LabelPrintData label)
        {
            // Same order as the header: name, allergens, the six prices, barcode, lot number and
            // notes, both dates, quantity, reference price, size, colour and the five free lines.
            return ToCsvLine(
                label.ProductName,
                label.Allergens,
                FormatPrice(label.MainPrice),
                FormatPrice(label.AddinPrice),
                FormatPrice(label.MenuItemPrice),
                FormatPrice(label.AlternativeMainPrice),
                FormatPrice(label.AlternativeAddinPrice),
                FormatPrice(label.AlternativeMenuItemPrice),
                label.Barcode,
                label.LotNumber,
                label.GetFormattedLabelNotes(),
                FormatDate(label.ExpirationDate),
                FormatDate(label.PackingDate),
                label.GetFormattedActualQuantity(),
                label.GetFormattedReferencePrice(),
                label.Size,
                label.Color,
                label.Line1,
                label.Line2,
                label.Line3,
                label.Line4,
                label.Line5);
        }

        private static string ToCsvLine(params string[] fields)
        {
            // Every field is quoted, empty ones included, and embedded quotes are doubled: the
            // value 12" tray becomes "12"" tray". A semicolon or line break inside a value
            // therefore stays within its field.
            return string.Join(SEPARATOR, fields.Select(x => "\"" + x.Replace("\"", "\"\"") + "\"").ToArray());
        }

        private static string FormatPrice(decimal? price)
        {
            // No currency symbol, unlike LabelFormatter, so the column holds only the amount.
            return price.HasValue ? price.Value.ToCurrencyNoSymbolString() : string.Empty;
        }

        private static string FormatDate(DateTime? date)
        {
            // The short date follows the current culture.
            return date.HasValue ? date.Value.ToShortDateString() : string.Empty;
        }
    }
}
