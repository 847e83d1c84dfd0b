/*
 * Wraps table companion rows per workplace and time frame with the period and company header text.
 * It reuses TableCompanionsByTimeFrameDTO rows, which carry WorkplaceId and WorkplaceName, and it
 * has no averages array.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsByWorkplaceAndTimeFrameReportDTO
    {
        public TableCompanionsByWorkplaceAndTimeFrameReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = Array.Empty<TableCompanionsByTimeFrameDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public TableCompanionsByTimeFrameDTO[] Sales { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
