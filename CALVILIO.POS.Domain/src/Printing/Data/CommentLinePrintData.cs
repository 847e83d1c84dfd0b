/*
 * Represents a free-text line in a printed document that carries no product data. IsComment is
 * true and the description is the given text. Every other override returns an empty string, zero,
 * false or an empty collection, so code that prints lines can treat this one like any other line.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Ordering;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class CommentLinePrintData : DocumentLinePrintData
    {
        private readonly string text;

        public CommentLinePrintData(string text)
        {
            this.text = text;
        }

        public override bool IsComment => true;

        public override string ProductDescription => text;

        public override string[] Features => Array.Empty<string>();

        public override string UnitPrice => "";

        public override string UnitPriceNoSymbol => "";

        public override decimal Quantity => decimal.Zero;

        /// <summary>
        /// Returns a fresh default SoldProduct on each read, so callers get an object rather than
        /// null.
        /// </summary>
        public override SoldProduct Product => new SoldProduct();

        public override string TotalAmount => string.Empty;

        public override string TotalAmountNoSymbol => string.Empty;

        /// <summary>
        /// Returns a new empty list on every read; adding to it does not affect later reads.
        /// </summary>
        public override IList<AddinPrintData> Addins => new List<AddinPrintData>();

        public override string OfferOrDiscountCode => "";

        public override bool HasOfferOrDiscount => false;

        public override bool ShowVatCode => false;

        public override bool HasCashDiscount => false;

        public override string CashDiscountDescription => "";

        public override string CashDiscountValue => "";

        public override bool HasDiscountPercentage => false;

        public override decimal DiscountPercentage => decimal.Zero;

        public override decimal DiscountPercentageInCash => decimal.Zero;

        public override bool IsFree => false;

        public override string AddinsDescription => "";
    }
}
