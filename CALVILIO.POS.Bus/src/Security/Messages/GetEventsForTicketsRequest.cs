/*
 * Asks for audit events for a set of tickets given as Guids, the same type AuditEventDTO uses for
 * its ticket ids. Ids starts as an empty array.
 */
namespace CALVILIO.POS.Bus.Security.Messages
{
    using Common.Messages;
    using POS.Common;

    [TypeScriptMessage]
    public class GetEventsForTicketsRequest : AbstractMessage
    {
        public GetEventsForTicketsRequest()
        {
            Ids = new Guid[] { };
        }

        public Guid[] Ids { get; set; }
    }
}
