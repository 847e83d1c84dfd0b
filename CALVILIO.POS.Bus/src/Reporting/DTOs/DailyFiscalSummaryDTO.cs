/*
 * One fiscal summary line for a business day and a document serie and number. It holds a VAT rate,
 * a surcharge rate, and gross, tax, surcharge and net amounts. The constructor zeroes every
 * number, empties Serie and sets BusinessDay to MinValue. No amount is computed from another here.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class DailyFiscalSummaryDTO
    {
        public DailyFiscalSummaryDTO()
        {
            this.BusinessDay = DateTime.MinValue;
            this.Serie = "";
            this.Number = 0;
            this.VatRate = 0;
            this.SurchargeRate = 0;
            this.GrossAmount = 0;
            this.TaxAmount = 0;
            this.SurchargeAmount = 0;
            this.NetAmount = 0;
        }

        public DateTime BusinessDay { get; set; }
        public string Serie { get; set; }
        public int Number { get; set; }
        public decimal GrossAmount { get; set; }
        public decimal TaxAmount { get; set; }
        public decimal NetAmount { get; set; }
        public decimal SurchargeAmount { get; set; }
        public decimal VatRate { get; set; }
        public decimal SurchargeRate { get; set; }
    }
}
