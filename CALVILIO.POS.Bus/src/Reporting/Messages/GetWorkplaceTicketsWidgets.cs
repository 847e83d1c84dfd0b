/*
 * Pairs a request that has no fields with a response listing tickets as an array of
 * WorkplaceTicketsWidgetDTO. The array starts empty rather than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceTicketsWidgetsRequest : AbstractMessage
    {        
    }

    [TypeScriptMessage]
    public class GetWorkplaceTicketsWidgetsResponse : AbstractMessage
    {
        public GetWorkplaceTicketsWidgetsResponse()
        {
            Tickets = new WorkplaceTicketsWidgetDTO[] { };
        }

        public WorkplaceTicketsWidgetDTO[] Tickets { get; set; }
    }
}
