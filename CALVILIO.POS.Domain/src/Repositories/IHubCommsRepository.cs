/*
 * Stores hub comms records: it adds new ones and finds the one for a given Workplace.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Repositories
{
    public interface IHubCommsRepository
    {
        void Add(HubComms comms);
        HubComms FindByWorkplace(Workplace workplace);
    }
}
