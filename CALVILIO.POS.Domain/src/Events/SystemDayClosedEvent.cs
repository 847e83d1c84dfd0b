/*
 * Marks the closing of a system day at a workplace, pairing the Workplace with its SystemCloseOut.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class SystemDayClosedEvent : DomainEvent
    {
        private readonly SystemCloseOut closeOut;
        private readonly Workplace workplace;

        /// <summary>
        /// Takes workplace first and close-out second, the reverse of SystemDayOpenedEvent's
        /// constructor.
        /// </summary>
        public SystemDayClosedEvent(Workplace workplace, SystemCloseOut closeOut)
        {
            this.closeOut = closeOut;
            this.workplace = workplace;
        }

        public SystemCloseOut CloseOut => closeOut;
        public Workplace Workplace => workplace;
    }
}
