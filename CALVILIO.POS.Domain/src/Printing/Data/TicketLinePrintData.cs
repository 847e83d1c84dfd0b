/*
 * Builds the printable view of one ticket line. The constructor works out the product description,
 * barcode, grouped add-ins, a single add-in summary text and a list of extra feature lines once.
 * Each sale format is looked up in the supplied print details by sale format, size and color,
 * falling back to the product's own name. The price getters then read the line live and return a
 * currency amount, a menu or free-line mark, or an empty string, depending on the flags given at
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class TicketLinePrintData : DocumentLinePrintData
    {
        readonly TicketLine line;
        readonly string addinsDescription;
        readonly string[] features;
        readonly bool showLineNotes;
        readonly bool showFreeLines;
        readonly string languageCode;
        readonly string barcode;
        readonly bool showReference;
        readonly bool showVatCode;
        private readonly bool showConsumedCoupon;
        readonly bool showPriceInformation;
        readonly string productDescription;
        readonly string showFreeLinesText;
        readonly IList<AddinPrintData> addins;

        string GetSaleFormatDescription(IEnumerable<SaleFormatPrintDetail> details, SoldProduct product, int count = 1)
        {
            // Prefers the print detail's document text for this sale format, size and color, and
            // falls back to the product's sale format name when no detail matches.
            var desc = details
                .GetById(
                    saleFormatId: product.SaleFormatId,
                    sizeId: product.Size.Id,
                    colorId: product.Color.Id)
                .Convert(x => x.DocumentText).GetValueOr(product.SaleFormatName);

            // Only counts above one get a suffix: a sale format printed as Cheese with count 3
            // reads Cheese (x3).
            if (count == 1)
                return desc;

            return $"{desc} (x{count})";
        }

        string GetRemovedIngredientDescription(IEnumerable<SaleFormatPrintDetail> details, RemovedIngredient ingredient)
        {
            // Removed ingredients are looked up with size and color both set to 0, falling back to
            // the ingredient's sale format name.
            return details
                .GetById(
                    saleFormatId: ingredient.SaleFormatId,
                    sizeId: 0,
                    colorId: 0)
                .Convert(x => x.DocumentText)
                .GetValueOr(ingredient.SaleFormatName);
        }

        public TicketLinePrintData(
            TicketLine line,
            bool showLineNotes,
            bool showPriceInformation,
            bool showFreeLines,
            bool showReference,
            bool showVatCode,
            string languageCode,
            IEnumerable<SaleFormatPrintDetail> printDetails,
            bool showConsumedCoupon,
            string showFreeLinesText)
        {
            Check.Require(line != null, "line != null");
            Check.Require(languageCode != null, "El código de idioma no puede ser nulo");

            this.line = line;
            this.showLineNotes = showLineNotes;
            this.showFreeLines = showFreeLines;
            this.showReference = showReference;
            this.showVatCode = showVatCode;
            this.languageCode = languageCode;
            this.showPriceInformation = showPriceInformation;
            this.showConsumedCoupon = showConsumedCoupon;
            this.showFreeLinesText = showFreeLinesText;

            // The barcode must be set before BuildFeatures runs, because the reference feature
            // reads this field.
            barcode = GetBarcode(printDetails);
            productDescription = GetSaleFormatDescription(printDetails, line.Product, count: 1);
            addins = GetLineAddins(line, showPriceInformation, showVatCode, printDetails);
            // Builds a second add-in list of the same shape and joins it into one text, one add-in
            // per line; TrimEnd drops the line break after the last entry.
            addinsDescription = GetLineAddins(line, showPriceInformation, showVatCode, printDetails)
                .Aggregate(new StringBuilder(), (sb, addin) =>
                {
                    // The count covers every add-in on the line with this sale format, including
                    // ones not marked for printing, while the name already carries the (xN) suffix
                    // of the printed group.
                    int count = line.Addins.Count(x => x.SaleFormatId == addin.SaleFormatId);
                    // The string price is converted using the current culture, and an empty price
                    // counts as zero. Example: price 1.50 with a count of 2 prints (+3.00 followed
                    // by the currency symbol.
                    var price = Convert.ToDecimal(String.IsNullOrEmpty(addin.Price) ? (object)decimal.Zero : addin.Price);
                    // The bracketed price is left out when prices are hidden or the price is zero.
                    var priceAsString = showPriceInformation && !price.Equals(decimal.Zero) ? $"(+{price * count}{Currency.Symbol})" : "";
                    return sb.AppendLine("{0} c. {1} {2}".FormatWith(addin.VatCode, addin.ProductName, priceAsString));
                }).ToString().TrimEnd('\r', '\n');
            features = BuildFeatures(printDetails);
        }

        List<AddinPrintData> GetLineAddins(TicketLine line, bool showPriceInformation, bool showVatCode, IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            // Only add-ins marked for printing are grouped by sale format. Groups keep the order
            // in which their sale format first appears on the line, so add-ins X, Y, X give X (x2)
            // then Y, each built from the first add-in of its group.
            return line.Addins.Where(x => x.MustBePrinted).GroupBy(x => x.SaleFormatId)
                .OrderBy(gr => line.Addins.IndexOf(line.Addins.First(l => l.SaleFormatId == gr.Key)))
                .Select(x => new AddinPrintData(
                    addin: x.First(),
                    showVatCode: showVatCode,
                    productName: GetSaleFormatDescription(printDetails, x.First(), x.Count()),
                    showPriceInformation: showPriceInformation))
                .ToList();
        }

        string GetBarcode(IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            // When no print detail matches, the barcode is empty, which also suppresses the
            // reference feature.
            return printDetails
               .GetById(
                   saleFormatId: line.Product.SaleFormatId,
                   sizeId: line.Product.Size.Id,
                   colorId: line.Product.Color.Id)
               .Convert(x => x.Barcode)
               .GetValueOr("");
        }

        string[] BuildFeatures(IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            // Entries are added in a fixed order: size and color, removed ingredients, reference,
            // lot numbers, notes and consumed coupon.
            var result = new List<string>();
            var saleFormatSizesAndColors = BuildSizeAndColorFeature(printDetails);

            if (!String.IsNullOrEmpty(saleFormatSizesAndColors))
                result.Add(saleFormatSizesAndColors);

            result.AddRange(line.RemovedIngredients.Select(x =>
                Localize.Text(Res.Msg.MSG_WITHOUT_INGREDIENT, GetRemovedIngredientDescription(printDetails, x))));

            if (!String.IsNullOrEmpty(barcode) && showReference)
                result.Add(Localize.Text(Res.Doc.ESCPOS_LINE_REF, barcode));

            // Collects the product's lot and every add-in lot, keeps only those with an id above
            // zero, and adds each as its own lot-number line.
            line.Product.Lot.AsArray()
                .Concat(line.Addins.Select(x => x.Lot))
                .Where(x => x.Id > 0)
                .ToArray()
                .Each(l => result.Add(Localize.Text(Res.Doc.ESCPOS_LOT_NUMBER, l.Number)));

            if (showLineNotes)
                result.AddRange(line.Notes.Split('\r', '\n')
                .Where(x => !String.IsNullOrEmpty(x))
                .Select(x => "* " + x));

            if (!string.IsNullOrEmpty(line.ConsumedCouponCode) && showConsumedCoupon)
                result.Add(Localize.Text(Res.Doc.ESCPOS_LINE_CONSUMED_COUPON, line.ConsumedCouponCode));

            return result.ToArray();
        }

        string BuildSizeAndColorFeature(IEnumerable<SaleFormatPrintDetail> printDetails)
        {
            // Size and color text is added only when the product has a non-zero size or color. The
            // result starts with a space, as in ' M / Blue', and is empty when no detail matches.
            if (line.Product.Color.Id != 0 || line.Product.Size.Id != 0)
            {
                return
                    printDetails.GetById(
                    saleFormatId: line.Product.SaleFormatId,
                    sizeId: line.Product.Size.Id,
                    colorId: line.Product.Color.Id)
                    .Convert(x => " " + x.SizeName + " / " + x.ColorName)
                    .GetValueOr("");
            }

            return String.Empty;
        }

        public override string[] Features { get { return features; } }

        public override bool IsComment { get { return false; } }
        public override string ProductDescription{ get { return productDescription; } }

        public override string UnitPrice
        {
            get
            {
                if (!showPriceInformation)
                    return string.Empty;

                return Currency.ToCurrencyAndSymbolString(line.Product.Price);
            }
        }

        public override string UnitPriceNoSymbol
        {
            get
            {
                if (!showPriceInformation)
                    return string.Empty;

                return Currency.ToCurrencyNoSymbolString(line.Product.Price);
            }
        }

        public override decimal Quantity { get { return line.Quantity; } }
        public override SoldProduct Product { get { return line.Product; } }
        public override bool ShowVatCode { get { return showVatCode; } }

        public override string TotalAmount
        {
            get
            {
                // The checks run in order. A menu item with hidden prices shows the menu mark, and
                // other lines with hidden prices print nothing. A menu item otherwise shows the
                // mark when its total is zero, or its amount with a plus sign. A free line with
                // the free-line flag shows the custom text after a space, or the localized invited
                // text.
                if (line.Type == SoldProductType.MenuItem && !showPriceInformation)
                    return Localize.Text(languageCode, Res.Doc.ESCPOS_TICKET_MENU_ITEM_MARK_C3);

                if (!showPriceInformation)
                    return string.Empty;

                if (line.Type == SoldProductType.MenuItem)
                    return (line.TotalAmount == decimal.Zero) ? Localize.Text(languageCode, Res.Doc.ESCPOS_TICKET_MENU_ITEM_MARK_C3) : "+" + line.TotalAmount.ToString("c");

                if (IsFree && showFreeLines)
                {
                    if (!String.IsNullOrEmpty(showFreeLinesText))
                    {
                        return " " + showFreeLinesText;
                    }

                    return Localize.Text(languageCode, Res.Doc.ESCPOS_INVITED_LINE_R9);
                }

                // Formatted with the standard c format of the current culture, not the Currency
                // helper used for unit prices.
                return line.TotalAmount.ToString("c");
            }
        }

        public override string TotalAmountNoSymbol
        {
            get
            {
                // Unlike TotalAmount, hidden prices return an empty string here even for menu
                // items.
                if (!showPriceInformation)
                    return string.Empty;

                if (line.Type == SoldProductType.MenuItem && line.TotalAmount == decimal.Zero)
                    return Localize.Text(languageCode, Res.Doc.ESCPOS_TICKET_MENU_ITEM_MARK_C3);

                if (line.Type == SoldProductType.MenuItem)
                    return "+" + Currency.ToCurrencyNoSymbolString(line.TotalAmount);

                if (IsFree && showFreeLines)
                {
                    if (!String.IsNullOrEmpty(showFreeLinesText))
                    {
                        return " " + showFreeLinesText;
                    }

                    return Localize.Text(languageCode, Res.Doc.ESCPOS_INVITED_LINE_R9);
                }

                return Currency.ToCurrencyNoSymbolString(line.TotalAmount);
            }
        }

        public override IList<AddinPrintData> Addins
        {
            get 
            {
                return addins;
            }
        }

        /// <summary>
        /// Cash discount and discount rate are reported only when prices are shown, even if the
        /// line has them.
        /// </summary>
        public override bool HasCashDiscount { get { return showPriceInformation && line.HasCashDiscount; } }

        public override string CashDiscountDescription
        {
            get
            {
                // A negative cash discount prints only CashDiscountValue after twelve spaces;
                // otherwise the localized discount label comes before it.
                if (line.CashDiscount < decimal.Zero)
                    return string.Format("            {0}", CashDiscountValue);
                
                return string.Format("{0} {1}", Localize.Text(languageCode, Res.Doc.ESCPOS_LINE_DISCOUNT_R11), CashDiscountValue);
            }
        }
        
        public override string CashDiscountValue { get { return string.Format("{0:c}", Math.Abs(line.CashDiscount)); } }

        public override bool HasDiscountPercentage { get { return showPriceInformation && line.HasDiscountRate; } }

        public override decimal DiscountPercentage { get { return line.DiscountPercentage; } }

        public override decimal DiscountPercentageInCash { get { return line.DiscountPercentageInCash; } }

        /// <summary>
        /// Any line whose total is zero counts as free; menu items never reach the free-line text
        /// because TotalAmount handles them earlier.
        /// </summary>
        public override bool IsFree { get { return line.TotalAmount == decimal.Zero; } }

        public override string AddinsDescription
        {
            get { return addinsDescription; }
        }

        /// <summary>
        /// Both codes are joined with no separator; HasOfferOrDiscount is true when either the
        /// offer or the named discount has an id above zero.
        /// </summary>
        public override string OfferOrDiscountCode { get { return line.AppliedOffer.Code + line.AppliedNamedDiscount.Code; } }

        public override bool HasOfferOrDiscount { get { return line.AppliedOffer.Id > 0 || line.AppliedNamedDiscount.Id > 0; } }
    }
}
