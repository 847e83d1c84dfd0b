/*
 * A service window: the weekdays it covers and From/To times of day.
 */
using System;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
    public class TakeOutServiceSMDTO
    {
        public DayOfWeek[] Days { get; set; }

        public TimeSMDTO From { get; set; }

        public TimeSMDTO To { get; set; }
    }
}
