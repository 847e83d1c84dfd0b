/*
 * Request carries take-out order parameters and a ticket location. The response returns a
 * TicketDTO, preset so it is not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    [TypeScriptMessage]
    public class StartTakeOutOrderRequest : AbstractMessage
    {
        public StartTakeOutOrderRequest()
        {
            Params = new StartTakeOutOrderParamsDTO();
        }

        public StartTakeOutOrderParamsDTO Params { get; set; }
        /// <summary>
        /// Location is not set in the constructor, so unlike Params it stays null unless the sender
        /// supplies it.
        /// </summary>
        public TicketLocationDTO Location { get; set; }
    }

    [TypeScriptMessage]
    public class StartTakeOutOrderResponse : AbstractMessage
    {
        public StartTakeOutOrderResponse()
        {
            Ticket = new TicketDTO();
        }

        public TicketDTO Ticket { get; set; }
    }
}
