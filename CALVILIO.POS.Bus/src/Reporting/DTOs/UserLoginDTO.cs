/*
 * One user's login record for a business day, with optional start and end times and hours worked.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class UserLoginDTO
    {
        public UserLoginDTO()
        {
            UserId = 0;
            UserName = string.Empty;
            // SystemCloseOut is an integer that starts at zero.
            SystemCloseOut = 0;
            BusinessDay = DateTime.MinValue;
            // StartTime, EndTime and TotalHours start null, so a missing value stays apart from a
            // real zero or midnight time.
            StartTime = null;
            EndTime = null;
            TotalHours = null;
        }
        public int UserId { get; set; }
        public string UserName { get; set; }
        public int SystemCloseOut { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime? StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        /// <summary>
        /// Nullable decimal. Consumers must handle null, for example when no end time has been
        /// recorded.
        /// </summary>
        public decimal? TotalHours { get; set; }

    }
}
