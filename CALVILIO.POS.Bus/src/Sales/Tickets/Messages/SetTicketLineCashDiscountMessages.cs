/*
 * Request addresses one line of one ticket by the two ids and carries a cash Discount amount, all
 * defaulting to 0. The response is an empty AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineCashDiscountRequest : AbstractMessage
    {
        public SetTicketLineCashDiscountRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            Discount = 0;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public decimal Discount { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineCashDiscountResponse : AbstractMessage
    {
        public SetTicketLineCashDiscountResponse()
        {
        }
    }
}
