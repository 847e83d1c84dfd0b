/*
 * Wraps ticket rows per time frame with the From and To period and company header text. The dates
 * start at DateTime.MinValue and Sales starts as an empty array.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TicketsByTimeFrameReportDTO
    {
        public TicketsByTimeFrameReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            CompanyDescription = string.Empty;
            CompanyDetails = string.Empty;
            Sales = Array.Empty<TicketsByTimeFrameDTO>();
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
        public TicketsByTimeFrameDTO[] Sales { get; set; }
    }
}
