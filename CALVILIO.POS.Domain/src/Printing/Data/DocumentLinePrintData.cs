/*
 * Abstract shape of one printed document line as templates read it. Derived classes supply every
 * value, and this base adds only two texts derived from those values.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public abstract class DocumentLinePrintData
    {
        public abstract bool IsComment { get; }
        public abstract string ProductDescription { get; }
        public abstract string[] Features { get; }
        public abstract string UnitPrice { get; }
        public abstract string UnitPriceNoSymbol { get; }
        public abstract decimal Quantity { get; }
        public abstract SoldProduct Product { get; }
        public abstract string TotalAmount { get; }
        public abstract IList<AddinPrintData> Addins { get; }
        public abstract bool HasCashDiscount { get; }
        public abstract string CashDiscountDescription { get; }
        public abstract string CashDiscountValue { get; }
        public abstract bool HasDiscountPercentage { get; }
        public abstract decimal DiscountPercentage { get; }
        public abstract decimal DiscountPercentageInCash { get; }
        public abstract bool IsFree { get; }
        /// <summary>
        /// Joins the features with CRLF so that each prints on its own line; for example,
        /// {"Large","No ice"} gives two lines. A null Features array makes string.Join throw.
        /// </summary>
        public string FeaturesDescription => string.Join("\r\n", Features);
        public abstract string AddinsDescription { get;  }
        public abstract string OfferOrDiscountCode { get; }
        public abstract bool HasOfferOrDiscount { get; }
        public abstract bool ShowVatCode { get; }
        /// <summary>
        /// Empty unless ShowVatCode is true; only then is Product read and its VatId turned into a
        /// code by TaxAmountPrintData.GetVatCode.
        /// </summary>
        public string VatCode => !ShowVatCode ? "" : TaxAmountPrintData.GetVatCode(Product.VatId);
        public abstract string TotalAmountNoSymbol { get; }
    }
}
