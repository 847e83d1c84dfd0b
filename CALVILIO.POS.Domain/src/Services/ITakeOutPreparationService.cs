/*
 * Declares two conditional status updates on a Ticket's order, one towards preparing and one
 * towards prepared, each applied only if needed.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface ITakeOutPreparationService
    {
        void MarkOrderAsPreparedIfNeeded(Ticket ticket);

        void MarkOrderAsIfNeededPreparing(Ticket ticket);
    }
}
