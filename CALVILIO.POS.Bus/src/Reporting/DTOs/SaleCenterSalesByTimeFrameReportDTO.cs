/*
 * Wraps sale center rows per time frame with the From and To period and company header text. The
 * dates start at DateTime.MinValue, and Sales starts as an empty array rather than null.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleCenterSalesByTimeFrameReportDTO
    {
        public SaleCenterSalesByTimeFrameReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = Array.Empty<SaleCenterSalesByTimeFrameDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public SaleCenterSalesByTimeFrameDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
