using CALVILIO.POS.Domain.Attendance;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a user clocks in.
    /// </summary>
    public class WorkingPeriodClockedInEvent : DomainEvent
    {
        public WorkingPeriodClockedInEvent(WorkingPeriod period)
        {
            this.Period = period;
        }

        public WorkingPeriod Period { get; private set; }
    }
}
