/*
 * A time window held as unparsed StartTime/EndTime strings, plus an on/off flag per DayOfWeek; a
 * day missing from the map has no entry.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.SmartMenu.DTOs
{
	public class CategoryScheduleSMDTO
    {
        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public IDictionary<DayOfWeek, bool> Days { get; set; }
    }
}
