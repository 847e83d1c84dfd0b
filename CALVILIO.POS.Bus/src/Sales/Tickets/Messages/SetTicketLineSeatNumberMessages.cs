/*
 * Request sets the seat number of one ticket line addressed by ticket and line ids. SeatNumber is
 * nullable and starts null rather than 0. The response adds no properties.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class SetTicketLineSeatNumberRequest : AbstractMessage
    {
        public SetTicketLineSeatNumberRequest()
        {
            TicketId = 0;
            TicketLineId = 0;
            SeatNumber = null;
        }

        public int TicketId { get; set; }
        public int TicketLineId { get; set; }
        public int? SeatNumber { get; set; }
    }

    [TypeScriptMessage]
    public class SetTicketLineSeatNumberResponse : AbstractMessage
    {
        public SetTicketLineSeatNumberResponse()
        {
        }
    }
}
