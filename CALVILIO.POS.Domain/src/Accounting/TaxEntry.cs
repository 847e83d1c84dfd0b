/*
 * One row of VAT totals for a single rate. SystemCloseOutReport sums its Gross, Net, Tax and
 * Surcharge values.
 */
namespace CALVILIO.POS.Domain.Accounting
{
    public class TaxEntry
    {
        public decimal VatPercentage { get; set; }
        public decimal SurchargePercentage { get; set; }
        public decimal Net { get; set; }
        public decimal Gross { get; set; }
        public decimal Tax { get; set; }
        public decimal Surcharge { get; set; }
    }
}
