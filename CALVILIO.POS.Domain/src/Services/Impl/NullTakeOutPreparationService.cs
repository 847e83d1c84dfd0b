/*
 * Both methods ignore the ticket and do nothing, so callers can invoke them unconditionally.
 */
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class NullTakeOutPreparationService : ITakeOutPreparationService
    {
        public void MarkOrderAsPreparedIfNeeded(Ticket ticket)
        {
        }

        public void MarkOrderAsIfNeededPreparing(Ticket ticket)
        {
        }
    }
}
