/*
 * Names a time frame with a Start and an End. They default to 00:00 and 23:59 on 1 January 1900,
 * so the two defaults share one date.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class TimeFrameDTO
    {
        public TimeFrameDTO()
        {
            Name = string.Empty;
            Start = new DateTime(1900, 1, 1, 0, 0, 0, 0);
            End = new DateTime(1900, 1, 1, 23, 59, 00);
        }

        public string Name { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
    }
}
