using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Attendance.DTOs
{
    /// <summary>
    /// The clocking state of a user: IsClockIn is true when the next clocking is a clock-in.
    /// ClockIn and ClockOut stay null until known; User starts as an empty instance.
    /// </summary>
    [TypeScriptMessage]
    public class WorkingPeriodStatusDTO
    {
        public WorkingPeriodStatusDTO()
        {
            BusinessDay = DateTime.MinValue;
            User = new ClockingUserDTO();
            ClockIn = null;
            ClockOut = null;
        }

        public DateTime BusinessDay { get; set; }

        public ClockingUserDTO User { get; set; }

        public DateTime? ClockIn { get; set; }

        public DateTime? ClockOut { get; set; }

        public bool IsClockIn { get; set; }

        public bool CanChangeBusinessDay { get; set; }
    }
}
