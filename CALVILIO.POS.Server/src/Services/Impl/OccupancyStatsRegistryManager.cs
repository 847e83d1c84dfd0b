/*
 * Satisfies IOccupancyStatsRegistryManager with Start, Awake and Stop that all do nothing, so they
 * can be called in any order or number of times.
 */
using CALVILIO.POS.Infrastructure;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class OccupancyStatsRegistryManager : IOccupancyStatsRegistryManager
    {
        public void Start()
        {
            // do nothing
        }

        public void Awake()
        {
            // do nothing
        }

        public void Stop()
        {
            // do nothing
        }
    }
}
