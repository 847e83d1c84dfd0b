/*
 * Request identifies a ticket line by ticket and line ids and gives a CreatorId, all 0 by default.
 * The response carries nothing beyond AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineCreatorRequest : AbstractMessage
    {
        public SetTicketLineCreatorRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            CreatorId = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public int CreatorId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineCreatorResponse : AbstractMessage
    {
        public SetTicketLineCreatorResponse()
        {
        }
    }
}
