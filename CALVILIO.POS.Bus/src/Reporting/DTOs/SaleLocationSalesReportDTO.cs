/*
 * Wraps sale location rows with the From and To period and company header text. The dates start at
 * DateTime.MinValue and Sales starts as an empty array, so it can be looped over at once.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleLocationSalesReportDTO
    {
        public SaleLocationSalesReportDTO()
        {
            From = DateTime.MinValue;
            To = DateTime.MinValue;
            Sales = Array.Empty<SaleLocationSalesDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime From { get; set; }
        public DateTime To { get; set; }

        public SaleLocationSalesDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
