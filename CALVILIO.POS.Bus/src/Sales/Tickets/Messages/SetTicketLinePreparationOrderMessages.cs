/*
 * Request assigns one ticket line, identified by ticket and line ids, the PreparationOrderId it
 * carries. All three default to 0 and the response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLinePreparationOrderRequest : AbstractMessage
    {
        public SetTicketLinePreparationOrderRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            PreparationOrderId = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public int PreparationOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLinePreparationOrderResponse : AbstractMessage
    {
        public SetTicketLinePreparationOrderResponse()
        {
        }
    }
}
