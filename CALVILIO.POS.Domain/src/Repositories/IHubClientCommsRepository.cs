/*
 * Stores hub client comms records: it adds new ones and gets the one for a given Workplace.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IHubClientCommsRepository
    {
        HubClientComms GetByWorkplace(Workplace workplace);
        void Add(HubClientComms comms);
    }
}
