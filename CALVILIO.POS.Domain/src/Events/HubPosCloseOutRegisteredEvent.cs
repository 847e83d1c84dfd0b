using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a terminal close-out received from the hub has been registered.
    /// </summary>
    public class HubPosCloseOutRegisteredEvent : DomainEvent
    {
        public HubPosCloseOutRegisteredEvent(PosCloseOut closeOut)
        {
            this.CloseOut = closeOut;
        }

        public PosCloseOut CloseOut { get; private set; }
    }
}
