/*
 * Request names a TicketId with an Audit flag, defaulting to 0 and false. The response adds no
 * properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class UnblockTicketByPosRequest : AbstractMessage
    {
        public UnblockTicketByPosRequest()
        {
            TicketId = 0;
            Audit = false;
        }

        public int TicketId { get; set; }
        public bool Audit { get; set; }
    }

    [TypeScriptMessage]
    public class UnblockTicketByPosResponse : AbstractMessage
    {
        public UnblockTicketByPosResponse()
        {
        }
    }
}
