/*
 * Holds two KPI series, one keyed by day of week and hour and one by day. Both arrays start empty
 * rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    [TypeScriptMessage]
    public class HeatMapDTO
    {
        public HeatMapDTO()
        {
            DayOfWeekAndHours = new KpiPerDayOfWeekAndHourDTO[0];
            Days = new KpiPerDayDTO[0];
        }
        public KpiPerDayOfWeekAndHourDTO[] DayOfWeekAndHours { get; set; }
        public KpiPerDayDTO[] Days { get; set; }
    }
}
