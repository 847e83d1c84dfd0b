/*
 * Clears the data cache held for this server's own workplace: the workplace comes from the
 * repository's Get(), its hub client comms record is fetched and told to clear its cache, and the
 * clearing is audited with the workplace's string form before an empty response is returned.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class ClearWorkplaceDataCacheHandler : AutoCommitMessageHandler<ClearWorkplaceDataCacheRequest>
    {
        /// <summary>
        /// Holds the hub client comms records, looked up by workplace in Process.
        /// </summary>
        private readonly IHubClientCommsRepository commsRepository;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IAuditEventDAO audit;

        public ClearWorkplaceDataCacheHandler(IHubClientCommsRepository commsRepository, IWorkplaceRepository workplaceRepository, IAuditEventDAO audit)
        {
            this.commsRepository = commsRepository;
            this.workplaceRepository = workplaceRepository;
            this.audit = audit;
        }

        /// <summary>
        /// Uses the local workplace from Get() rather than an id in the request, so it clears only
        /// this venue's client cache.
        /// </summary>
        protected override AbstractMessage Process(ClearWorkplaceDataCacheRequest request)
        {
            var workplace = workplaceRepository.Get();
            commsRepository.GetByWorkplace(workplace).ClearCache();

            // Written after ClearCache, so a throw from ClearCache records no audit entry.
            audit.Register(Audit.Event(AuditEventType.HubClient_ClearCache, request)
                              .Text(Res.Msg.MSG_CLIENT_CACHE_CLEARED, Audit.String(workplace)));

            return new ClearWorkplaceDataCacheResponse();
        }
    }
}
