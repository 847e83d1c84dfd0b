using CALVILIO.POS.Domain.Attendance;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a user clocks out.
    /// </summary>
    public class WorkingPeriodClockedOutEvent : DomainEvent
    {
        public WorkingPeriodClockedOutEvent(WorkingPeriod period)
        {
            this.Period = period;
        }

        public WorkingPeriod Period { get; private set; }
    }
}
