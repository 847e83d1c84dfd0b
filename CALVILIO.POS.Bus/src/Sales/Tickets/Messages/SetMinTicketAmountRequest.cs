/*
 * Request message with a ticket id, which defaults to 0, and a decimal MinAmount that also starts
 * at zero until the sender sets it.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetMinTicketAmountRequest : AbstractMessage
    {
        public SetMinTicketAmountRequest()
        {
            TicketId = 0;
            MinAmount = decimal.Zero;
        }

        public int TicketId { get; set; }
        public decimal MinAmount { get; set; }
    }
}
