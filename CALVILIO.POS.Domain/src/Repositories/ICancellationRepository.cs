/*
 * Adds cancellations and finds the cancellation for a given ticket id.
 */
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ICancellationRepository
    {
        void Add(Cancellation cancellation);
        Cancellation FindByTicketId(int ticketId);
    }
}
