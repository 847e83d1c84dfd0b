/*
 * Amount for an incoming delivery note whose tax table is built from the note's lines by a
 * delegate handed to DynamicAmount, and whose total is the gross figure.
 */
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Accounting;
using TaxTable = CALVILIO.POS.Common.Accounting.TaxTable;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class DynamicIncomingDeliveryNoteAmount : DynamicAmount
    {
        private readonly IncomingDeliveryNote note;

        public DynamicIncomingDeliveryNoteAmount(IncomingDeliveryNote note) : base(() => CreateTaxTable(note))
        {
            this.note = note;
        }

        public override decimal Total { get { return Gross; } }

        private static TaxTable CreateTaxTable(IncomingDeliveryNote note)
        {
            var taxTable = new TaxTable(false, note.ApplySurcharge);

            foreach (var line in note.Lines)
            {
                var product = line.Product;
                taxTable.Accumulate(product.VatId, product.VatRate, product.SurchargeRate, line.PricePerPurchaseUnit, line.QuantityInPurchaseUnit, line.DiscountRate, line.CashDiscountRate);
            }

            // All line amounts are accumulated first, so the note-level discount and cash discount
            // are applied only once every line is in the table.
            var cashDiscountRateIfWereApplied = taxTable.GetCashDiscountRateIfWereApplied(note.DiscountRate, note.CashDiscount);

            taxTable.ApplyDiscounts(note.DiscountRate, cashDiscountRateIfWereApplied);

            return taxTable;
        }
    }
}
