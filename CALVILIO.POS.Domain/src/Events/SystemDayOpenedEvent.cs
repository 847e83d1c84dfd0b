/*
 * Marks the opening of a system day at a workplace, pairing the SystemCloseOut with the Workplace.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class SystemDayOpenedEvent : DomainEvent
    {
        private readonly SystemCloseOut closeOut;
        private readonly Workplace workplace;

        /// <summary>
        /// Takes close-out first and workplace second, the reverse of SystemDayClosedEvent's
        /// constructor.
        /// </summary>
        public SystemDayOpenedEvent(SystemCloseOut closeOut, Workplace workplace)
        {
            this.closeOut = closeOut;
            this.workplace = workplace;
        }

        public SystemCloseOut CloseOut => closeOut;
        public Workplace Workplace => workplace;
    }
}
