/*
 * Holds the invoice count, guest count and net amounts for one sale location within a sale center,
 * starting from zero and empty names.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleLocationSalesDTO
    {
        public SaleLocationSalesDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            SaleLocationName = "";
            InvoiceCount = 0;
            GuestCount = 0;
            NetAmount = 0M;
            GuestAmount = 0M;
        }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public string SaleLocationName { get; set; }
        public int InvoiceCount { get; set; }
        /// <summary>
        /// GuestCount and GuestAmount are nullable, but the constructor sets both to 0, so they are
        /// null only when a caller assigns null.
        /// </summary>
        public int? GuestCount { get; set; }
        public decimal NetAmount { get; set; }
        public Decimal? GuestAmount { get; set; }
    }
}
