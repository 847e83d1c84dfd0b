/*
 * Reply listing the matching audit events; Events starts as an empty array, so no matches still
 * gives a non-null list.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using DTOs;
    using POS.Common;

    [TypeScriptMessage]
    public class GetEventsForTicketsResponse : AbstractMessage
    {
        public GetEventsForTicketsResponse()
        {
            Events = new AuditEventDTO[] { };
        }

        public AuditEventDTO[] Events { get; set; }
    }
}
