using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when the current cash amount of a point of sale changes.
    /// </summary>
    public class PosCurrentAmountChangedEvent : DomainEvent
    {
        public PosCurrentAmountChangedEvent(PosBase originPos)
        {
            this.OriginPos = originPos;
        }

        public PosBase OriginPos { get; private set; }
    }
}
