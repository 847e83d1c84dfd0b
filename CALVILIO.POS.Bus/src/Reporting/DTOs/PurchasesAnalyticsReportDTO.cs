/*
 * Wraps purchase analytics rows with the reporting period and company header text. The dates start
 * at DateTime.MinValue and Purchases starts as an empty array, so callers can loop over it without
 * a null check.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class PurchasesAnalyticsReportDTO
    {
        public PurchasesAnalyticsReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Purchases = Array.Empty<PurchasesAnalyticsDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public PurchasesAnalyticsDTO[] Purchases { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
