/*
 * Wraps tip rows per user with the From and To period. The dates start at DateTime.MinValue and
 * Tips starts as an empty array.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TipsByUserReportDTO
    {
        public TipsByUserReportDTO()
        {
            To = DateTime.MinValue;
            From = DateTime.MinValue;
            Tips = Array.Empty<TipsByUserDTO>();
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }

        public TipsByUserDTO[] Tips { get; set; }

        /// <summary>
        /// The constructor does not set these two strings, so they start null until a caller
        /// assigns them.
        /// </summary>
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
