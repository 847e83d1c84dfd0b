/*
 * One VAT breakdown line: a VAT percentage, base, quota and total, plus a surcharge percentage and
 * surcharge amount.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class VatSaleDTO
    {
        public VatSaleDTO()
        {
            // All six figures start at zero. Nothing here derives Total from Base and Quota, so
            // callers must fill each one.
            VatPercentage = decimal.Zero;
            Base = decimal.Zero;
            Quota = decimal.Zero;
            Total = decimal.Zero; ;

            SurchargePercentage = decimal.Zero;
            Surcharge = decimal.Zero;
        }

        public decimal VatPercentage { get; set; }

        public decimal Base { get; set; }

        public decimal Quota { get; set; }

        public decimal Total { get; set; }

        public decimal SurchargePercentage { get; set; }

        public decimal Surcharge { get; set; }
    }
}
