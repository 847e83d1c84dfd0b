/*
 * Pairs a request that has no fields with a response holding one TicketsWidgetDTO. The response
 * constructor creates the DTO, so Tickets is not null on a fresh instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.Messages
{
    [TypeScriptMessage]
    public class GetTicketsWidgetRequest : AbstractMessage
    {
    }

    [TypeScriptMessage]
    public class GetTicketsWidgetResponse : AbstractMessage
    {
        public GetTicketsWidgetResponse()
        {
            Tickets = new TicketsWidgetDTO();
        }

        public TicketsWidgetDTO Tickets { get; set; }
    }
}
