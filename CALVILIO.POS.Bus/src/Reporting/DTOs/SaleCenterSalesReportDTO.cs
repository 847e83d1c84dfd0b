/*
 * Wraps per sale center sales totals with the From and To period and company header text. The
 * dates start at DateTime.MinValue and Sales starts as an empty array, not null.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleCenterSalesReportDTO
    {
        public SaleCenterSalesReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = Array.Empty<SaleCenterSalesDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public SaleCenterSalesDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
