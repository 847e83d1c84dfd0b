/*
 * Exposes one call, GetNextToSend, which returns the next TicketBAIData to send.
 */
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface ITicketBAIDataRepository
    {
        TicketBAIData GetNextToSend();
    }
}
