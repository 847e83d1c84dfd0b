/*
 * Returns the audit events for the requested ticket ids as one array sorted by event time, oldest
 * first. Events of different tickets are interleaved by time, not grouped per ticket.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Security
{
    public class GetEventsForTicketsHandler : AutoCommitMessageHandler<GetEventsForTicketsRequest>
    {
        private readonly IAuditEventDAO dao;

        public GetEventsForTicketsHandler
        (
            IAuditEventDAO dao
        
        )
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetEventsForTicketsRequest request)
        {
            // OrderBy is a stable sort, so events with equal Time keep the order the DAO returned
            // them in.
            return new GetEventsForTicketsResponse
            {
                Events = dao.FindForTickets(request.Ids).OrderBy(x => x.Time).ToArray()
            };
        }
    }
}
