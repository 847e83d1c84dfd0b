/*
 * Fills a label template for printing by replacing each LabelPlaceHolder text with the matching
 * value from LabelPrintData. Prices go through FormatPrice and dates through FormatDate. Quantity,
 * reference price and lot notes use the label's own formatting methods.
 */
using System;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Replaces each placeholder of LabelPlaceHolder in the template with the label's value. Prices
    /// carry the currency symbol and dates are short dates; a missing price or date leaves nothing.
    /// </summary>
    public class LabelFormatter : ILabelFormatter
    {
        public string GetFormattedLabel(string labelContent, LabelPrintData label)
        {
            // The replacements run one after another on the growing result, so a value that itself
            // contains a later placeholder text would be replaced again. string.Replace removes a
            // placeholder whose value is null. CURRENT_DATE is read from SystemTime.Today() on
            // each call.
            return labelContent
                .Replace(LabelPlaceHolder.PRODUCT_NAME, label.ProductName)
                .Replace(LabelPlaceHolder.PRODUCT_MAIN_PRICE, FormatPrice(label.MainPrice))
                .Replace(LabelPlaceHolder.PRODUCT_ADDIN_PRICE, FormatPrice(label.AddinPrice))
                .Replace(LabelPlaceHolder.PRODUCT_MENU_ITEM_PRICE, FormatPrice(label.MenuItemPrice))
                .Replace(LabelPlaceHolder.PRODUCT_ALTERNATIVE_MAIN_PRICE, FormatPrice(label.AlternativeMainPrice))
                .Replace(LabelPlaceHolder.PRODUCT_ALTERNATIVE_ADDIN_PRICE, FormatPrice(label.AlternativeAddinPrice))
                .Replace(LabelPlaceHolder.PRODUCT_ALTERNATIVE_MENU_ITEM_PRICE, FormatPrice(label.AlternativeMenuItemPrice))
                .Replace(LabelPlaceHolder.PRODUCT_BARCODE, label.Barcode)
                .Replace(LabelPlaceHolder.LOT_NUMBER, label.LotNumber)
                .Replace(LabelPlaceHolder.EXPIRATION_DATE, FormatDate(label.ExpirationDate))
                .Replace(LabelPlaceHolder.PACKING_DATE, FormatDate(label.PackingDate))
                .Replace(LabelPlaceHolder.PRODUCT_LABEL_1, label.Line1)
                .Replace(LabelPlaceHolder.PRODUCT_LABEL_2, label.Line2)
                .Replace(LabelPlaceHolder.PRODUCT_LABEL_3, label.Line3)
                .Replace(LabelPlaceHolder.PRODUCT_LABEL_4, label.Line4)
                .Replace(LabelPlaceHolder.PRODUCT_LABEL_5, label.Line5)
                .Replace(LabelPlaceHolder.CURRENT_DATE, FormatDate(SystemTime.Today()))
                .Replace(LabelPlaceHolder.SIZE, label.Size)
                .Replace(LabelPlaceHolder.COLOR, label.Color)
                .Replace(LabelPlaceHolder.REFERENCE_PRICE, label.GetFormattedReferencePrice())
                .Replace(LabelPlaceHolder.ACTUAL_QUANTITY, label.GetFormattedActualQuantity())
                .Replace(LabelPlaceHolder.LOT_NOTES, label.GetFormattedLabelNotes())
                .Replace(LabelPlaceHolder.ALLERGENS, label.Allergens);
        }

        private static string FormatPrice(decimal? price)
        {
            // Uses ToCurrencyAndSymbolString, unlike the CSV formatter, which leaves the symbol
            // out.
            return price.HasValue ? price.Value.ToCurrencyAndSymbolString() : string.Empty;
        }

        private static string FormatDate(DateTime? date)
        {
            // ToShortDateString follows the current culture, so the same label prints differently
            // on servers with different regional settings.
            return date.HasValue ? date.Value.ToShortDateString() : string.Empty;
        }
    }
}
