/*
 * Holds one KPI value for a day of week, an hour and an hour part.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class KpiPerDayOfWeekAndHourDTO
    {
        public KpiPerDayOfWeekAndHourDTO()
        {
            Hour = 0;
            HourPart = 0;
            // DayOfWeek defaults to 1, while Hour and HourPart default to 0.
            DayOfWeek = 1;
            Value = decimal.Zero;
        }

        public int Hour { get; set; }
        public int HourPart { get; set; }
        public int DayOfWeek { get; set; }
        public decimal Value { get; set; }
    }
}
