/*
 * Request to release a scale ticket, naming the ticket id, the scale and the scale's ticket
 * number. The id starts at 0 and both strings start empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class ReleaseScaleTicketRequest : AbstractMessage
    {
        public ReleaseScaleTicketRequest()
        {
            TicketId = 0;
            Scale = "";
            ScaleTicketNumber = "";
        }

        public int TicketId { get; set; }

        public string Scale { get; set; }

        public string ScaleTicketNumber { get; set; }
    }
}
