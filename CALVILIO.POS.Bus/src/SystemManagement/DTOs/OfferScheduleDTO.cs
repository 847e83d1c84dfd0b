using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// The time interval in which an offer applies, with the week days it applies to. Times live on
    /// 1900-01-01, as in the domain schedule.
    /// </summary>
    public class OfferScheduleDTO
    {
        public OfferScheduleDTO()
        {
            StartTime = new DateTime(1900, 1, 1, 0, 0, 0);
            EndTime = new DateTime(1900, 1, 1, 23, 59, 0);
            Monday = true;
            Tuesday = true;
            Wednesday = true;
            Thursday = true;
            Friday = true;
            Saturday = true;
            Sunday = true;
        }

        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }
        public bool Sunday { get; set; }
    }
}
