/*
 * Wraps two arrays with the period and company header text: daily rows per sale center in Sales
 * and averages per sale center in TableCompanionsAvg.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TableCompanionsBySaleCenterReportDTO
    {
        public TableCompanionsBySaleCenterReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            // Both arrays start empty, not null. Nothing here keeps the averages consistent with
            // the daily rows, so whoever fills one must fill the other to match.
            Sales = Array.Empty<TableCompanionsBySaleCenterDTO>();
            TableCompanionsAvg = Array.Empty<TableCompanionsAvgBySaleCenterDTO>();
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public TableCompanionsBySaleCenterDTO[] Sales { get; set; }

        public TableCompanionsAvgBySaleCenterDTO[] TableCompanionsAvg { get; set; }

        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
