using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a system close-out received from the hub has been stored.
    /// </summary>
    public class HubSystemCloseOutChangedEvent : DomainEvent
    {
        public HubSystemCloseOutChangedEvent(SystemCloseOut closeOut)
        {
            this.CloseOut = closeOut;
        }

        public SystemCloseOut CloseOut { get; private set; }
    }
}
