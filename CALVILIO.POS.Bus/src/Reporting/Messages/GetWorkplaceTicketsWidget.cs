/*
 * Requests the tickets widget of one workplace, chosen by WorkplaceId, and returns one
 * WorkplaceTicketsWidgetDTO that the constructor creates up front.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetWorkplaceTicketsWidgetRequest : AbstractMessage
    {
        public GetWorkplaceTicketsWidgetRequest()
        {
            // As a plain int, the id cannot be null; 0 is the value when none is set.
            WorkplaceId = 0;
        }

        public int WorkplaceId { get; set; }
    }

    [TypeScriptMessage]
    public class GetWorkplaceTicketsWidgetResponse : AbstractMessage
    {
        public GetWorkplaceTicketsWidgetResponse()
        {
            Tickets = new WorkplaceTicketsWidgetDTO();
        }

        public WorkplaceTicketsWidgetDTO Tickets { get; set; }
    }
}
