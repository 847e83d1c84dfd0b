/*
 * Holds one row per year and month that places a current invoice count and current net and gross
 * amounts beside the matching previous figures. All eight fields start at zero, including Year and
 * Month.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class InvoicesPerMonthThroughYearsDTO
    {
        public InvoicesPerMonthThroughYearsDTO()
        {
            Year = 0;
            Month = 0;
            CurrentInvoiceCount = 0;
            CurrentNetAmount = decimal.Zero;
            CurrentGrossAmount = decimal.Zero;
            PreviousInvoiceCount = 0;
            PreviousNetAmount = decimal.Zero;
            PreviousGrossAmount = decimal.Zero;
        }

        public int Year { get; set; }
        public int Month { get; set; }
        public int CurrentInvoiceCount { get; set; }
        public decimal CurrentNetAmount { get; set; }
        public decimal CurrentGrossAmount { get; set; }
        public int PreviousInvoiceCount { get; set; }
        public decimal PreviousNetAmount { get; set; }
        public decimal PreviousGrossAmount { get; set; }
    }
}
