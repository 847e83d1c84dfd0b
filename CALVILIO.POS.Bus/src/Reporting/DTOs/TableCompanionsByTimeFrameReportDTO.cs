/*
 * Wraps daily time frame rows in Sales and averages per time frame in TableCompanionsAvg with the
 * period and company header text.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsByTimeFrameReportDTO
    {
        public TableCompanionsByTimeFrameReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Sales = Array.Empty<TableCompanionsByTimeFrameDTO>();
            // Both arrays start empty rather than null, and nothing here ties the averages to the
            // rows in Sales.
            TableCompanionsAvg = Array.Empty<TableCompanionsAvgByTimeFrameDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public TableCompanionsByTimeFrameDTO[] Sales { get; set; }
        public TableCompanionsAvgByTimeFrameDTO[] TableCompanionsAvg { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
