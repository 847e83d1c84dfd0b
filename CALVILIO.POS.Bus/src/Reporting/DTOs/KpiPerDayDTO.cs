/*
 * Holds one KPI value for one day; Day defaults to SystemTime.Today and Value to zero.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class KpiPerDayDTO
    {
        public KpiPerDayDTO()
        {
            Day = SystemTime.Today();
            Value = decimal.Zero;
        }
        public DateTime Day { get; set; }
        public decimal Value { get; set; }
    }
}
